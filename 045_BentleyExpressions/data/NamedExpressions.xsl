<?xml version="1.0" encoding="utf-8"?>
<!-- Report of a design file's named expressions: the input is NamedExpressions/NamedExpression (Name, Label,
     Description, Expression, RequiredSymbolSets/SymbolSet, Keywords/Keyword). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" indent="yes" />
  <xsl:param name="XSL_ReportTitle" />
  <xsl:param name="XSL_FileName" />
  <xsl:param name="XSL_Date" />
  <xsl:template match="/NamedExpressions">
    <html>
      <head><title><xsl:value-of select="$XSL_ReportTitle" /></title></head>
      <body>
        <h1><xsl:value-of select="$XSL_ReportTitle" /></h1>
        <p><xsl:value-of select="$XSL_FileName" /> - <xsl:value-of select="$XSL_Date" /></p>
        <table border="1">
          <tr><th>Name</th><th>Label</th><th>Description</th><th>Expression</th><th>Symbol Sets</th><th>Keywords</th></tr>
          <xsl:for-each select="NamedExpression">
            <tr>
              <td><xsl:value-of select="Name" /></td>
              <td><xsl:value-of select="Label" /></td>
              <td><xsl:value-of select="Description" /></td>
              <td><xsl:value-of select="Expression" /></td>
              <td><xsl:for-each select="RequiredSymbolSets/SymbolSet"><xsl:value-of select="." /><xsl:text> </xsl:text></xsl:for-each></td>
              <td><xsl:for-each select="Keywords/Keyword"><xsl:value-of select="." /><xsl:text> </xsl:text></xsl:for-each></td>
            </tr>
          </xsl:for-each>
        </table>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
