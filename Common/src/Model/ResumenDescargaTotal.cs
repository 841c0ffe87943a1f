
/*
 * Tallies downloaded documents by kind (expenses, income, payroll, transfers, cancellations,
 * payments and withholdings) plus transaction counts. Every counter starts at zero and is raised
 * through the add methods. addResumenDescargaTotal merges another summary into this one, so
 * partial summaries can be combined into a grand total.
 */
namespace Common.src.Model
{
    public class ResumenDescargaTotal
    {
        public int Egresos { get;set; } = 0;
        public int Ingresos { get; set; } = 0;
        public int Nominas { get; set; } = 0;
        public int Traslados { get; set; } = 0;
        public int Cancelados { get; set; } = 0;
        public int Pagos { get; set; } = 0;
        public int Transacciones { get; set; } = 0;
        public int NuevasTransacciones { get; set; } = 0;
        public int Retenciones { get; set; } = 0;
        /// <summary>
        /// Adds each of the nine counters of the argument to the matching counter here and skips a
        /// null argument. For example, merging Egresos=2 into Egresos=3 leaves 5, and the argument
        /// itself is not changed.
        /// </summary>
        public void addResumenDescargaTotal(ResumenDescargaTotal resumenDescargaTotal)
        {
            if(resumenDescargaTotal!=null)
            {
                Egresos += resumenDescargaTotal.Egresos;
                Nominas += resumenDescargaTotal.Nominas;
                Ingresos += resumenDescargaTotal.Ingresos;
                Pagos += resumenDescargaTotal.Pagos;
                Cancelados += resumenDescargaTotal.Cancelados;
                Traslados += resumenDescargaTotal.Traslados;
                Transacciones += resumenDescargaTotal.Transacciones;
                NuevasTransacciones += resumenDescargaTotal.NuevasTransacciones;
                Retenciones += resumenDescargaTotal.Retenciones;
            }
        }
        /// <summary>
        /// The overloads without a parameter add one; those taking i add i. No bound is checked, so
        /// a negative i lowers the count, and int sums past int.MaxValue wrap in the default
        /// unchecked context.
        /// </summary>
        public void addCountEgreso()
        {
            Egresos+=1;
        }
        public void addCountRetencion()
        {
            Retenciones+=1;
        }

        /// <summary>
        /// Transacciones and NuevasTransacciones have only the overload that takes an amount.
        /// </summary>
        public void addTransacciones(int i)
        {
            Transacciones+=(i);
        }

        public void addNuevasTransacciones(int i)
        {
            NuevasTransacciones+=(i);
        }

        public void addCountEgreso(int i)
        {
            Egresos+=(i);
        }
        public void addCountRetencion(int i)
        {
            Retenciones+=(i);
        }
        public void addCountIngreso()
        {
            Ingresos+=1;
        }
        public void addCountIngreso(int i)
        {
            Ingresos+=i;
        }

        public void addCountNomina()
        {
            Nominas+=1;
        }
        public void addCountNomina(int i)
        {
            Nominas+=i;
        }
        public void addCountTraslado()
        {
            Traslados+=1;
        }
        public void addCountTraslado(int i)
        {
            Traslados+=i;
        }
        public void addCountCancelado()
        {
            Cancelados+=1;
        }
        public void addCountCancelado(int i)
        {
            Cancelados += i;
        }
        public void addCountPago()
        {
            Pagos+=1;
        }
        public void addCountPago(int i)
        {
            Pagos += i;
        }
    }
}
