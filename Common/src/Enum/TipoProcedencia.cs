namespace Common.src.Enum
{
    /// <summary>
    /// Source a search, a load or a report works on. The three listings of stored CFDI keep the
    /// numbers of ParseTipoProcedencia (the Procedencia columns); the other sources pick the
    /// factory or the SQL builder that serves them.
    /// </summary>
    public enum TipoProcedencia
    {
        LISTADO_SAT,
        LISTADO_LOCAL,
        LISTADO_TODOS,
        Retenciones,
        ComprobantePagos,
        CFDIRelacionado,
        ListaNegra,
        Catalogo,
        BancosCatalogo,
        CatalogoCliente,
        CatalogoEmpleados,
        CatalogoProveedores,
        CatalogoLogos,
        Metadatos,
        ConsultaDescargaXMLxRFCxCIEC,
        DescargaWSSATCS,
        EMITIDO,
        ASOCIADO,
        SEARCH,
        SEVER
    }
}
