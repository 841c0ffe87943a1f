/*
 * Contract details: funcionalidades holds the string codes that ContratacionImpl searches, and
 * isVariasBD checks producto.nombre; the dates are kept as strings.
 */
using System.Collections.Generic;

namespace GarvoTra.Model
{
    public class DetalleContratacion
    {
        public string fecha_vigencia { get; set; }
        public string fecha_inicial { get; set; }
        public string estatus_pago { get; set; }
        public Producto producto { get; set; }
        public List<string> funcionalidades { get; set; }
        public Consumibles consumibles { get; set; }
        public ConsumiblesAdicionales consumibles_adicionales { get; set; }
    }
}
