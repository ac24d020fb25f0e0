<?xml version="1.0" encoding="utf-8"?>
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" encoding="utf-8" indent="yes"/>
  <xsl:param name="language"/>
  <xsl:param name="reportId"/>
  <xsl:template match="/report">
    <report id="{$reportId}">
      <xsl:for-each select="rows/row">
        <row>
          <xsl:for-each select="cell">
            <item name="{@name}"><xsl:value-of select="."/></item>
          </xsl:for-each>
        </row>
      </xsl:for-each>
    </report>
  </xsl:template>
</xsl:stylesheet>
