/*
 * One withheld local-tax line: tax name, rate as text and amount, plus the parent
 * IdGuidImpuestoLocal, origin and UUID.
 */
namespace Common.src.Model.Impuestos_locales
{
    public class ImpuestoLocalRetenidoModel
    {
        public string Impuesto { get; set; }
        public string Tasa { get; set; }
        public double Importe { get; set; }
        public string  IdGuidImpuestoLocal { get; set; }
        public string Procedencia { get; set; }
        public string UUID{ get; set; }
    }
}
