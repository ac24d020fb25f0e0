<?xml version="1.0" encoding="utf-8"?>
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="text" encoding="utf-8"/>
  <xsl:param name="language"/>
  <xsl:param name="reportId"/>
  <xsl:template match="/report">
    <xsl:for-each select="columns/column">
      <xsl:value-of select="@title"/>
      <xsl:if test="position() != last()"><xsl:text>&#9;</xsl:text></xsl:if>
    </xsl:for-each>
    <xsl:text>&#13;&#10;</xsl:text>
    <xsl:for-each select="rows/row">
      <xsl:for-each select="cell">
        <xsl:value-of select="."/>
        <xsl:if test="position() != last()"><xsl:text>&#9;</xsl:text></xsl:if>
      </xsl:for-each>
      <xsl:text>&#13;&#10;</xsl:text>
    </xsl:for-each>
  </xsl:template>
</xsl:stylesheet>
