<?xml version="1.0" encoding="utf-8"?>
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:import href="CSV.xsl"/>
  <xsl:output method="text" encoding="utf-8"/>
  <xsl:template match="/report">
    <xsl:for-each select="rows/row">
      <xsl:for-each select="cell">
        <xsl:call-template name="quote"><xsl:with-param name="text" select="."/></xsl:call-template>
        <xsl:if test="position() != last()">,</xsl:if>
      </xsl:for-each>
      <xsl:text>&#13;&#10;</xsl:text>
    </xsl:for-each>
  </xsl:template>
</xsl:stylesheet>
