<?xml version="1.0" encoding="utf-8"?>
<!-- Competition team result: the teams in rank order with their points in each task. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8"/>
  <xsl:param name="tasks" select="0"/>
  <xsl:param name="team_id" select="0"/>
  <xsl:param name="state">provisional</xsl:param>
  <xsl:variable name="comp" select="/Fs/FsCompetition"/>
  <xsl:variable name="result" select="$comp/FsTeamResults/FsTeamResult[@id=$team_id and @tasks=$tasks]"/>
  <xsl:template match="/">
    <html>
      <head><title><xsl:value-of select="$comp/@name"/> - <xsl:value-of select="$result/@title"/></title></head>
      <body>
        <h1><xsl:value-of select="$comp/@name"/></h1>
        <h2>Teams: <xsl:value-of select="$result/@title"/> (<xsl:value-of select="$state"/>)</h2>
        <table border="1">
          <tr><th>Rank</th><th>Team</th>
            <xsl:for-each select="$result/FsTeam[1]/FsTask"><th>T<xsl:value-of select="@id"/></th></xsl:for-each>
            <th>Total</th></tr>
          <xsl:for-each select="$result/FsTeam">
            <tr>
              <td><xsl:value-of select="@rank"/></td>
              <td><xsl:value-of select="@name"/></td>
              <xsl:for-each select="FsTask"><td><xsl:value-of select="@points"/></td></xsl:for-each>
              <td><xsl:value-of select="@points"/></td>
            </tr>
          </xsl:for-each>
        </table>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
