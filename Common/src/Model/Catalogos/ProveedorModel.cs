/*
 * Holds one supplier's RFC, name, and first and last invoice dates; IdProveedor starts at 0 and
 * IsBlackList defaults to the string "2".
 */
using System;

namespace Common.src.Model.Catalogos
{
    public class ProveedorModel
    {
        public int IdProveedor { get; set; } = 0;
        public string RFC { get; set; }
        public string RazonSocial { get; set; }
        public DateTime FechaPrimeraFactura { get; set; }
        public DateTime FechaUltimaFactura { get; set; }
        public string IsBlackList { get; set; } = "2";
        public string OrigenProcedencia { get; set; } = "";
    }
}
