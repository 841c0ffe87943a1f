/*
 * Holds Base, Impuesto, TipoFactor, TasaOCuota and Importe as auto-properties, with the void
 * setters grouped first and the getters after. Importe is stored as given and is not derived from
 * Base and TasaOCuota, so setting Base 100 and TasaOCuota 0.16 leaves Importe at 0 until it is set
 * to 16 separately.
 */
using System;

namespace CFDI.src.Complementos.ServiciosPlataformasTecnologicas
{
    public class ImpuestosTrasladadosdelServicio
    {
        public double Base { get; set; }
        public string Impuesto { get; set; }
        public string TipoFactor { get; set; }
        public Double TasaOCuota { get; set; }
        public Double Importe { get; set; }

        /// <summary>
        /// The parameter name differs from the property, so no this. is needed, and calling this
        /// method or assigning Base directly gives the same result.
        /// </summary>
        public void setBase(Double baseServicio)
        {
            this.Base = baseServicio;
        }

        public void setImpuesto(String impuesto)
        {
            this.Impuesto = impuesto;
        }

        public void setTipoFactor(String tipoFactor)
        {
            this.TipoFactor = tipoFactor;
        }

        public void setTasaOCuota(Double tasa)
        {
            this.TasaOCuota = tasa;
        }

        public void setImporte(Double importe)
        {
            this.Importe = importe;
        }

        public double getBase()
        {
            return Base;
        }

        public string getImpuesto()
        {
            return Impuesto;
        }

        public string getTipoFactor()
        {
            return TipoFactor;
        }

        public double getTasaOCuota()
        {
            return TasaOCuota;
        }

        public double getImporte()
        {
            return Importe;
        }
    }
}
