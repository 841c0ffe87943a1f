/*
 * Running totals for a report, kept both in the original amounts and in pesos; each add method
 * adds its argument to one total. The two discount totals stay null until a non-null discount
 * arrives. Null therefore means no discount was ever added, while 0 means the added discounts
 * summed to zero.
 */
namespace Reporteador.src.Utils
{
    public class OperacionesFinal
    {
        public double SubtotalGlobal { get; set; }
        public double? DescuentoGlobal { get; set; }
        public double ImporteGlobal { get; set; }
        public double SubtotalPesosGlobal { get; set; }
        public double? DescuentoPesosGlobal { get; set; }
        public double ImportePesosGlobal { get; set; }

        public void addSubtotal(double subTotal)
        {
            SubtotalGlobal += subTotal;
        }

        public void addDescuento(double? descuento)
        {
            if (descuento != null)
                DescuentoGlobal = (DescuentoGlobal ?? 0) + descuento;
        }

        public void addImporteTotal(double total)
        {
            ImporteGlobal += total;
        }

        public void addSubtotalPesos(double subTotal)
        {
            SubtotalPesosGlobal += subTotal;
        }

        public void addDescuentoPesos(double? descuento)
        {
            if (descuento != null)
                DescuentoPesosGlobal = (DescuentoPesosGlobal ?? 0) + descuento;
        }

        public void addImporteTotalPesos(double total)
        {
            ImportePesosGlobal += total;
        }
    }
}
