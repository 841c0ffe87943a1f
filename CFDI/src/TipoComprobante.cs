/*
 * Receipt type names kept as static string fields; they are not readonly, so any code can reassign
 * them.
 */
using System;

namespace CFDI.src
{
    public class TipoComprobante
    {
        public static String INGRESO = "Ingreso";
        public static String EGRESO = "Egreso";
        public static String TRASLADO = "Traslado";
        public static String NOMINA = "Nómina";
        public static String PAGO = "Pago";

    }
}
