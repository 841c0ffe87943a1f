namespace SolsaRen.src.Model
{
    /// <summary>
    /// Answer to a new query. The gateway (WS_Gateway_CS) answers inside data; other servers give
    /// idConsulta at the top level.
    /// </summary>
    public class ResponseConsulta
    {
        public string idConsulta { get; set; }
        public DataConsulta data { get; set; } = new DataConsulta();
    }

    public class DataConsulta
    {
        public string idConsulta { get; set; }
        public string uuid { get; set; }
        public string idContratacion { get; set; }
        public bool contratacion { get; set; }
        public string mensaje { get; set; } = "";
        public string error { get; set; }
    }

    /// <summary>
    /// Answer to contabilizar: data.count carries the number of new records, possibly with text
    /// around it.
    /// </summary>
    public class ResultadoContabilizar
    {
        public DataContabilizar data { get; set; }
    }

    public class DataContabilizar
    {
        public string count { get; set; }
    }

    public class ResultadoAutenticar
    {
        public bool autenticado { get; set; }
    }

    /// <summary>
    /// Progress of a query: its state and how many CFDIs were found so far.
    /// </summary>
    public class ResponseProgreso
    {
        public EstadoConsulta estado { get; set; }
        public int encontrados { get; set; }
    }

    /// <summary>
    /// Summary of a finished query: total results and result pages.
    /// </summary>
    public class ResponseResumen
    {
        public int total { get; set; }
        public int paginas { get; set; }
    }

    public enum EstadoConsulta
    {
        EN_ESPERA,
        EN_PROCESO,
        REPETIR,
        COMPLETADO,
        COMPLETADO_CON_FALTANTES,
        COMPLETADO_XML_FALTANTES,
        COMPLETADO_CON_FALTANTES_XMLS_NO_DISPONIBLES,
        FALLO,
        FALLO_AUTENTICACION,
        FALLO_500_MISMO_HORARIO
    }
}
