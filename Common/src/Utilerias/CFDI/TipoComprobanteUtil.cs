/*
 * Holds only public static description strings for the voucher types; the class keeps no key and
 * no instance state.
 */
namespace Common.src.Utilerias.CFDI
{
    public class TipoComprobanteUtil
    {
        public TipoComprobanteUtil()
        {
        }

        public static string INGRESO = "Ingreso";

        public static string EGRESO = "Egreso";

        public static string TRASLADO = "Traslado";

        public static string NOMINA = "Nómina";

        public static string PAGO = "Pago";
    }
}
