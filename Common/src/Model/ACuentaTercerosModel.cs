/*
 * Plain holder of RFC, name, fiscal regime and fiscal address values with UUID, IdGuidConcepto and
 * Procedencia.
 */
namespace Common.src.Model
{
    public class ACuentaTercerosModel
    {
        public string RfcACuentaTerceros { get; set; }
        public string NombreACuentaTerceros { get; set; }
        public string RegimenFiscalACuentaTerceros { get; set; }
        public string DomicilioFiscalACuentaTerceros { get; set; }
        /// <summary>
        /// UUID and IdGuidConcepto are public fields, not properties, so code that reflects over
        /// properties only will not see them.
        /// </summary>
        public string UUID;
        public string IdGuidConcepto;
        public string Procedencia { get; set; }
    }
}
