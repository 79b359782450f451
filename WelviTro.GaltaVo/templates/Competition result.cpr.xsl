<?xml version="1.0" encoding="utf-8"?>
<!-- Competition result: the pilots in rank order with their points in each task. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8"/>
  <xsl:param name="tasks" select="0"/>
  <xsl:param name="result_id" select="0"/>
  <xsl:param name="top">all</xsl:param>
  <xsl:param name="category_name" select="0"/>
  <xsl:param name="state">provisional</xsl:param>
  <xsl:variable name="comp" select="/Fs/FsCompetition"/>
  <xsl:variable name="result" select="$comp/FsCompetitionResults/FsCompetitionResult[@id=$result_id and @tasks=$tasks and @top=$top]"/>
  <xsl:template match="/">
    <html>
      <head><title><xsl:value-of select="$comp/@name"/> - <xsl:value-of select="$category_name"/></title></head>
      <body>
        <h1><xsl:value-of select="$comp/@name"/></h1>
        <h2><xsl:value-of select="$category_name"/> (<xsl:value-of select="$state"/>)</h2>
        <table border="1">
          <tr><th>Rank</th><th>Id</th><th>Name</th><th>Nation</th><th>Glider</th>
            <xsl:for-each select="$result/FsParticipant[1]/FsTask"><th>T<xsl:value-of select="@id"/></th></xsl:for-each>
            <th>Total</th></tr>
          <xsl:for-each select="$result/FsParticipant">
            <xsl:variable name="id" select="@id"/>
            <xsl:variable name="p" select="$comp/FsParticipants/FsParticipant[@id=$id]"/>
            <tr>
              <td><xsl:value-of select="@rank"/></td>
              <td><xsl:value-of select="$id"/></td>
              <td><xsl:value-of select="$p/@name"/></td>
              <td><xsl:value-of select="$p/@nat_code_ioc"/></td>
              <td><xsl:value-of select="$p/@glider"/></td>
              <xsl:for-each select="FsTask">
                <td><xsl:if test="@counting='0'">(</xsl:if><xsl:value-of select="@points"/><xsl:if test="@counting='0'">)</xsl:if></td>
              </xsl:for-each>
              <td><xsl:value-of select="@points"/></td>
            </tr>
          </xsl:for-each>
        </table>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
