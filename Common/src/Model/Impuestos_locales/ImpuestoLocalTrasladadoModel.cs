/*
 * One transferred local-tax line, shaped like the withheld one: tax, rate as text, amount, parent
 * IdGuidImpuestoLocal, origin and UUID.
 */
namespace Common.src.Model.Impuestos_locales
{
    public class ImpuestoLocalTrasladadoModel
    {
        public string Impuesto { get; set; }
        public string Tasa { get; set; }
        public double Importe { get; set; }
        public string IdGuidImpuestoLocal { get; set; }
        public string Procedencia { get; set; }
        public string UUID { get; set; }
    }
}
