/*
 * Holds the receiver of a document: RFC, name, foreign residence and tax registration number,
 * fiscal address and regime, CFDI use, and nationality and CURP fields.
 */
namespace Common.src.Model
{
    public class ReceptorModel
    {
        public string UUID { get; set; }
        public string RFC { get; set; }
        public string Nombre { get; set; }
        public string ResidenciaFiscal { get; set; }
        public string NumeroRegistroTributario { get; set; }
        public string DomicilioFiscalReceptor { get; set; }
        public string RegimenFiscalReceptor { get; set; }
        public string UsoCFDI { get; set; }
        /// <summary>
        /// IdGuidComprobante starts as an empty string, while the other text fields start null.
        /// </summary>
        public string IdGuidComprobante { get; set; } = "";
        public string NacionalidadR { get; set; }
        public string CurpR { get; set; }
        public string Procedencia { get; set; }
    }
}
