namespace SolsaRen
{
    /// <summary>
    /// Metadata of one CFDI in the results of a download query. The constructor creates the
    /// nested objects, so callers can write through emisor, receptor, PACCertificador and
    /// cancelacion.
    /// </summary>
    public class CFDIMeta
    {
        public string folio { get; set; }
        public CFDIEmpresaFiscal emisor { get; set; } = new CFDIEmpresaFiscal();
        public CFDIEmpresaFiscal receptor { get; set; } = new CFDIEmpresaFiscal();
        public RFC PACCertificador { get; set; } = new RFC();
        public string fechaEmision { get; set; }
        public string fechaCertificacion { get; set; }
        public string fechaCancelacion { get; set; }
        public double total { get; set; }
        public string tipo { get; set; }
        public string status { get; set; }
        public string url { get; set; }
        public Cancelacion cancelacion { get; set; } = new Cancelacion();
        public string Procedencia { get; set; }
    }

    public class CFDIEmpresaFiscal
    {
        public string rfc { get; set; }
        public string razonSocial { get; set; }
    }

    public class RFC
    {
        public string rfc { get; set; }
    }

    public class Cancelacion
    {
        public string status { get; set; }
        public string cancelable { get; set; }
        public string motivo { get; set; }
        public string uuidSustitucion { get; set; }
        public string fecha { get; set; }
    }
}
