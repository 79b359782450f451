<?xml version="1.0" encoding="utf-8"?>
<!-- Task result: the pilots of one result of a task in rank order. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8"/>
  <xsl:param name="task_id" select="0"/>
  <xsl:param name="result_id" select="0"/>
  <xsl:param name="category_name" select="0"/>
  <xsl:param name="state">provisional</xsl:param>
  <xsl:variable name="comp" select="/Fs/FsCompetition"/>
  <xsl:variable name="task" select="$comp/FsTasks/FsTask[@id=$task_id]"/>
  <xsl:template match="/">
    <html>
      <head><title><xsl:value-of select="$comp/@name"/> - <xsl:value-of select="$task/@name"/></title></head>
      <body>
        <h1><xsl:value-of select="$comp/@name"/></h1>
        <h2><xsl:value-of select="$task/@name"/> - <xsl:value-of select="$category_name"/> (<xsl:value-of select="$state"/>)</h2>
        <p>Task distance <xsl:value-of select="$task/FsTaskScoreParams/@task_distance"/> km, day quality <xsl:value-of select="$task/FsTaskScoreParams/@day_quality"/></p>
        <table border="1">
          <tr><th>Rank</th><th>Id</th><th>Name</th><th>Nation</th><th>Glider</th><th>Distance</th><th>SS time</th><th>Distance p.</th><th>Time p.</th><th>Leading p.</th><th>Arrival p.</th><th>Total</th></tr>
          <xsl:for-each select="$task/FsTaskResults/FsTaskResult[@id=$result_id]/FsTaskResultParticipants/FsTaskParticipantResult">
            <xsl:variable name="id" select="@id"/>
            <xsl:variable name="p" select="$comp/FsParticipants/FsParticipant[@id=$id]"/>
            <xsl:variable name="r" select="$task/FsParticipants/FsParticipant[@id=$id]/FsResult"/>
            <tr>
              <td><xsl:value-of select="@rank"/></td>
              <td><xsl:value-of select="$id"/></td>
              <td><xsl:value-of select="$p/@name"/></td>
              <td><xsl:value-of select="$p/@nat_code_ioc"/></td>
              <td><xsl:value-of select="$p/@glider"/></td>
              <td><xsl:value-of select="$r/@distance"/><xsl:value-of select="@no_distance"/></td>
              <td><xsl:value-of select="$r/@ss_time"/></td>
              <td><xsl:value-of select="@distance_points"/></td>
              <td><xsl:value-of select="@time_points"/></td>
              <td><xsl:value-of select="@leading_points"/></td>
              <td><xsl:value-of select="@arrival_points"/></td>
              <td><xsl:value-of select="@points"/></td>
            </tr>
          </xsl:for-each>
        </table>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
