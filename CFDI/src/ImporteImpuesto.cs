/*
 * Holds a document's tax totals: two totals given to the constructor or to setters, and two lists
 * of Impuesto added one at a time. The calcular methods sum getImporte over those lists, filtering
 * by either a numeric code or a text name. The get total methods return the stored total only when
 * it is positive, otherwise 0. Stored totals and list sums are independent; nothing here keeps
 * them in sync.
 */
using System;
using System.Collections.Generic;
using CFDI.src.Utils;


namespace CFDI.src
{
    /// <summary>
    /// Clase ImporteImpuesto debe informarse todos los impuestos de manera individual por Concepto del comprobante. 
    /// Se determina como la suma de los importes de los impuestos individuales incluidos en todos los conceptos.
    /// </summary>
    public class ImporteImpuesto
    {
        /// <summary>
        /// These stored totals are never recomputed from the lists; they change only through the
        /// constructor or the setters.
        /// </summary>
        private double _totalImpuestoRetenidos;
        private double _totalImpuestoTrasladados;
        private List<Impuesto> impuestosTrasladados;
        private List<Impuesto> impuestosRetenidos;
        private string uuid;
        /// <summary>
        /// Version is not read anywhere in this class.
        /// </summary>
        public string Version { get; set; }


        /// <summary>
        /// Puede omitir los dos parametros, los cuentas usaran el calculo exacto en base a los conceptos,
        /// si no desea modificar los master quite los calculos automatico y omita esos para
        /// ser informados en el XML
        /// </summary>
        /// <param name="totalImpuestoTrasladados">Total de impuestos trasladados</param>
        /// <param name="totalImpuestoRetenidos">Total de impuestos retenidos</param>
        public ImporteImpuesto(double totalImpuestoTrasladados = 0, double totalImpuestoRetenidos = 0)
        {
            // The default of 0 means "not informed"; the getters report 0 for any value that is
            // not positive.
            this._totalImpuestoRetenidos = totalImpuestoRetenidos;
            this._totalImpuestoTrasladados = totalImpuestoTrasladados;
            impuestosTrasladados = new List<Impuesto>();
            impuestosRetenidos = new List<Impuesto>();

        }

        public void addTrasladado(Impuesto impuestoTrasladado)
        {
            // Null is rejected with a plain Exception; duplicates are appended and counted again.
            if (impuestoTrasladado == null)
            {
                throw new Exception("El menos un impuesto Trasladado debé tener");
            }

            impuestosTrasladados.Add(impuestoTrasladado);
        }

        public void addRetenido(Impuesto impuestoRenido)
        {
            if (impuestoRenido == null)
            {
                throw new Exception("El menos un impuesto Retenido debé tener...");
            }

            impuestosRetenidos.Add(impuestoRenido);
        }

        public double calcularTotalRetenidos()
        {
            double _total = 0;
            foreach (Impuesto impuesto in this.impuestosRetenidos)
            {
                // Every withheld tax counts, whatever its type; an empty list gives 0.
                _total += impuesto.getImporte();
            }
            return _total;
        }

        public double calcularTotalRetenidoIVA()
        {
            double totalIVA = 0;
            foreach (Impuesto impuesto in this.getRetenidos())
            {
                // Either the numeric code or the text name matches. Example: withheld taxes typed
                // "002" with importe 10 and "IVA" with importe 5 total 15; the match is exact and
                // case-sensitive.
                if (impuesto.getTipoImpuesto() == "002" || impuesto.getTipoImpuesto() == "IVA")
                {
                    totalIVA += impuesto.getImporte();
                }
            }
            return totalIVA;
        }

        public double calcularTotalRetenidoIEPS()
        {
            double totalIEPS = 0;
            foreach (Impuesto impuesto in this.getRetenidos())
            {
                if (impuesto.getTipoImpuesto() == "003" || impuesto.getTipoImpuesto() == "IEPS")
                {
                    totalIEPS += impuesto.getImporte();
                }
            }
            return totalIEPS;
        }

        public double calcularTotalRetenidoISR()
        {
            double totalISR = 0;
            foreach (Impuesto impuesto in this.getRetenidos())
            {
                if (impuesto.getTipoImpuesto() == "001" || impuesto.getTipoImpuesto() == "ISR")
                {
                    totalISR += impuesto.getImporte();
                }
            }
            return totalISR;
        }

        public double calcularTotalTrasladados()
        {
            double _total = 0;
            // Sums the stored amount of every transferred tax, whatever its type.
            foreach (Impuesto impuesto in this.getTrasladados())
            {
                _total += impuesto.getImporte();
            }
            return _total;
        }

        public double calcularTotalTrasladadoIVA()
        {
            double totalIVA = 0;
            foreach (Impuesto impuesto in this.getTrasladados())
            {
                if (impuesto.getTipoImpuesto() == "002" || impuesto.getTipoImpuesto() == "IVA")
                {
                    totalIVA += impuesto.getImporte();
                }
            }
            return totalIVA;
        }

        public double calcularTotalTrasladadoIEPS()
        {
            double totalIEPS = 0;
            foreach (Impuesto impuesto in this.getTrasladados())
            {
                if (impuesto.getTipoImpuesto() == "003" || impuesto.getTipoImpuesto() == "IEPS")
                {
                    totalIEPS += impuesto.getImporte();
                }
            }
            return totalIEPS;
        }

        public void setTotalImpuestoTrasladado(double totalImpuestoTrasladados)
        {
            // Any value is stored, including a negative one, which the getter then reports as 0.
            this._totalImpuestoTrasladados = totalImpuestoTrasladados;
        }

        /// <summary>
        /// Devuelve el total informado, o 0 si no es mayor que cero
        /// </summary>
        /// <returns>Total de impuestos trasladados</returns>
        public double getTotalImpuestoTrasladado()
        {
            double valorCalcular = 0;

            // Example: a stored -3 or 0 returns 0, while 12.5 returns 12.5.
            if (_totalImpuestoTrasladados > 0)
            {
                valorCalcular = _totalImpuestoTrasladados;
            }

            return double.Parse(valorCalcular.ToString());
        }

        public void setTotalImpuestoRetenido(double totalImpuestoRetenidos)
        {
            this._totalImpuestoRetenidos = totalImpuestoRetenidos;
        }

        public double getTotalImpuestoRetenido()
        {
            double valorCalcular = 0;

            // Same positive-only rule as for the transferred total: a stored -1 returns 0.
            if (_totalImpuestoRetenidos > 0)
            {
                valorCalcular = _totalImpuestoRetenidos;
            }
            return valorCalcular;
        }

        public List<Impuesto> getTrasladados()
        {
            // The internal list itself is returned; callers that change it change the sums
            // computed here.
            return impuestosTrasladados;
        }

        public List<Impuesto> getRetenidos()
        {
            return impuestosRetenidos;
        }

     

        public string getUUID()
        {
            return this.uuid;
        }

        public void setUUID(string uuid)
        {
            this.uuid = uuid;
        }

        public override bool Equals(object obj)
        {
            if (obj == null || this.GetType() != obj.GetType())
            {
                return false;
            }
            else
            {
                ImporteImpuesto otroObjeto = obj as ImporteImpuesto;

                // Only the two stored totals are compared, so two objects with equal totals but
                // different tax lists, uuid or Version are equal.
                if ((otroObjeto != null) && (
                    otroObjeto._totalImpuestoRetenidos == this._totalImpuestoRetenidos &&
                    otroObjeto._totalImpuestoTrasladados == this._totalImpuestoTrasladados))
                {
                    return true;
                }

                // When the totals differ, the result falls back to object reference equality.
                return base.Equals(obj);
            }

        }

        public override int GetHashCode()
        {
            // The hash uses the same two totals that Equals compares, so equal objects hash alike.
            return this._totalImpuestoRetenidos.GetHashCode() ^ this._totalImpuestoTrasladados.GetHashCode();
        }
    }
}
