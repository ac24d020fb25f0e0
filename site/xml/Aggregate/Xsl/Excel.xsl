<?xml version="1.0" encoding="utf-8"?>
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
  xmlns="urn:schemas-microsoft-com:office:spreadsheet"
  xmlns:ss="urn:schemas-microsoft-com:office:spreadsheet">
  <xsl:output method="xml" encoding="utf-8" indent="yes"/>
  <xsl:param name="language"/>
  <xsl:param name="reportId"/>
  <xsl:template match="/report">
    <xsl:processing-instruction name="mso-application">progid="Excel.Sheet"</xsl:processing-instruction>
    <Workbook>
      <Styles>
        <Style ss:ID="Head"><Font ss:Bold="1"/><Interior ss:Color="#DCDCDC" ss:Pattern="Solid"/></Style>
      </Styles>
      <Worksheet ss:Name="Sheet1">
        <Table>
          <Row>
            <xsl:for-each select="columns/column">
              <Cell ss:StyleID="Head"><Data ss:Type="String"><xsl:value-of select="@title"/></Data></Cell>
            </xsl:for-each>
          </Row>
          <xsl:for-each select="rows/row">
            <Row>
              <xsl:for-each select="cell">
                <Cell>
                  <xsl:choose>
                    <xsl:when test="string(number(.)) != 'NaN'"><Data ss:Type="Number"><xsl:value-of select="."/></Data></xsl:when>
                    <xsl:otherwise><Data ss:Type="String"><xsl:value-of select="."/></Data></xsl:otherwise>
                  </xsl:choose>
                </Cell>
              </xsl:for-each>
            </Row>
          </xsl:for-each>
        </Table>
      </Worksheet>
    </Workbook>
  </xsl:template>
</xsl:stylesheet>
