<?xml version="1.0" encoding="utf-8"?>
<!-- Participant list. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8"/>
  <xsl:variable name="comp" select="/Fs/FsCompetition"/>
  <xsl:template match="/">
    <html>
      <head><title><xsl:value-of select="$comp/@name"/> - Participants</title></head>
      <body>
        <h1><xsl:value-of select="$comp/@name"/></h1>
        <h2>Participants (<xsl:value-of select="count($comp/FsParticipants/FsParticipant)"/>)</h2>
        <table border="1">
          <tr><th>Id</th><th>Name</th><th>Nation</th><th>Glider</th><th>Sponsor</th><th>CIVL id</th></tr>
          <xsl:for-each select="$comp/FsParticipants/FsParticipant">
            <xsl:sort select="@id" data-type="number"/>
            <tr>
              <td><xsl:value-of select="@id"/></td>
              <td><xsl:value-of select="@name"/></td>
              <td><xsl:value-of select="@nat_code_ioc"/></td>
              <td><xsl:value-of select="@glider"/></td>
              <td><xsl:value-of select="@sponsor"/></td>
              <td><xsl:value-of select="@CIVLID"/></td>
            </tr>
          </xsl:for-each>
        </table>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
