namespace VersionImpresaPDF
{
    /// <summary>
    /// Kind of printable document chosen by ImplPDF.selectTipoPDF and dispatched by
    /// TipoPDFRepository.select. Desconocido is the unset default, which no factory accepts.
    /// </summary>
    public enum TipoPDF
    {
        Desconocido,
        Completo,
        Nomina,
        Pagos,
        Resumen,
        Retencion,
        Dividendos,
        Intereses,
        Premios,
        ArrendamientoEnFideicomiso,
        Enajenacion,
        OperacionesConDerivados,
        ServiciosPlataformasTecnologicas,
        Interes_Hipotecarios
    }
}
