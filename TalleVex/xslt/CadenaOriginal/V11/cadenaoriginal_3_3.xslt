<?xml version="1.0" encoding="UTF-8"?>
<!-- Cadena original of the SAT stamp (TimbreFiscalDigital 1.0 and 1.1), read by
     Common.Utilerias.CadenaOriginalExtractor for the printable PDF. Startup copies it into Storage.PathXLST. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:tfd="http://www.sat.gob.mx/TimbreFiscalDigital">
  <xsl:output method="text" encoding="UTF-8"/>
  <xsl:template match="/">
    <xsl:apply-templates select="//tfd:TimbreFiscalDigital"/>
  </xsl:template>
  <xsl:template match="tfd:TimbreFiscalDigital">||<xsl:value-of select="@version|@Version"/>|<xsl:value-of select="@UUID"/>|<xsl:value-of select="@FechaTimbrado"/>|<xsl:if test="@RfcProvCertif"><xsl:value-of select="@RfcProvCertif"/>|</xsl:if><xsl:if test="@Leyenda"><xsl:value-of select="@Leyenda"/>|</xsl:if><xsl:value-of select="@selloCFD|@SelloCFD"/>|<xsl:value-of select="@noCertificadoSAT|@NoCertificadoSAT"/>||</xsl:template>
</xsl:stylesheet>
