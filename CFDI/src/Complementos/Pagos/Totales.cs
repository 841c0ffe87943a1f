/*
 * Holds payment summary totals: TotalRetenciones for IVA, ISR and IEPS, TotalTraslados base and
 * impuesto pairs for IVA16, IVA8 and IVA0, an exempt IVA base, and MontoTotalPagos. Every value is
 * a private double with a plain setter and getter. Nothing is summed or checked here, so each
 * total holds exactly what the caller last set.
 */
namespace CFDI.src.Complementos.Pagos
{
    public class Totales
    {
        /// <summary>
        /// All fields start at 0, so an unset total and a real zero look the same to anyone reading
        /// the getters.
        /// </summary>
        private double TotalRetencionesIVA;
        private double TotalRetencionesISR;
        private double TotalRetencionesIEPS;
        /// <summary>
        /// Base and impuesto are separate fields in each group, and no rule ties them. Setting a
        /// base of 100.00 leaves the impuesto at whatever was last set, or 0 if it was never set.
        /// </summary>
        private double TotalTrasladosBaseIVA16;
        private double TotalTrasladosImpuestoIVA16;
        private double TotalTrasladosBaseIVA8;
        private double TotalTrasladosImpuestoIVA8;
        private double TotalTrasladosBaseIVA0;
        private double TotalTrasladosImpuestoIVA0;
        /// <summary>
        /// The exempt group has only a base field, with no matching impuesto field.
        /// </summary>
        private double TotalTrasladosBaseIVAExento;
        /// <summary>
        /// Independent of the other ten values, and not computed as their sum.
        /// </summary>
        private double MontoTotalPagos;


        /// <summary>
        /// These setters return void, unlike the Comercio_Exterior setters, which return the stored
        /// value.
        /// </summary>
        public void setTotalRetencionesIVA(double totalRetencionesIVA)
        {
            this.TotalRetencionesIVA = totalRetencionesIVA;
        }


        public void setTotalRetencionesISR(double totalRetencionesISR)
        {
            this.TotalRetencionesISR = totalRetencionesISR;
        }


        public void setTotalRetencionesIEPS(double totalRetencionesIEPS)
        {
            this.TotalRetencionesIEPS = totalRetencionesIEPS;
        }


        public void setTotalTrasladosBaseIVA16(double tootalTrasladosBaseIVA16)
        {
            this.TotalTrasladosBaseIVA16 = tootalTrasladosBaseIVA16;
        }


        public void setTotalTrasladosImpuestoIVA16(double totalTrasladosImpuestoIVA16)
        {
            this.TotalTrasladosImpuestoIVA16 = totalTrasladosImpuestoIVA16;
        }


        public void setTotalTrasladosBaseIVA8(double totalTrasladosBaseIVA8)
        {
            this.TotalTrasladosBaseIVA8 = totalTrasladosBaseIVA8;
        }


        public void setTotalTrasladosImpuestoIVA8(double totalTrasladosImpuestoIVA8)
        {
            this.TotalTrasladosImpuestoIVA8 = totalTrasladosImpuestoIVA8;
        }


        public void setTotalTrasladosBaseIVA0(double totalTrasladosBaseIVA0)
        {
            this.TotalTrasladosBaseIVA0 = totalTrasladosBaseIVA0;
        }


        public void setTotalTrasladosImpuestoIVA0(double totalTrasladosImpuestoIVA0)
        {
            this.TotalTrasladosImpuestoIVA0 = totalTrasladosImpuestoIVA0;
        }


        public void setTotalTrasladosBaseIVAExento(double totalTrasladosBaseIVAExento)
        {
            this.TotalTrasladosBaseIVAExento = totalTrasladosBaseIVAExento;
        }


        /// <summary>
        /// Overwrites any earlier total. Repeated calls do not accumulate, so a caller combining
        /// several payments must add them up before setting.
        /// </summary>
        public void setMontoTotalPagos(double montoTotalPagos)
        {
            this.MontoTotalPagos = montoTotalPagos;
        }


        /// <summary>
        /// The getters return the stored double unchanged, with no rounding to cents.
        /// </summary>
        public double getTotalRetencionesIVA()
        {
            return TotalRetencionesIVA;
        }


        public double getTotalRetencionesISR()
        {
            return TotalRetencionesISR;
        }


        public double getTotalRetencionesIEPS()
        {
            return TotalRetencionesIEPS;
        }


        public double getTotalTrasladosBaseIVA16()
        {
            return TotalTrasladosBaseIVA16;
        }


        public double getTotalTrasladosImpuestoIVA16()
        {
            return TotalTrasladosImpuestoIVA16;
        }


        public double getTotalTrasladosBaseIVA8()
        {
            return TotalTrasladosBaseIVA8;
        }


        public double getTotalTrasladosImpuestoIVA8()
        {
            return TotalTrasladosImpuestoIVA8;
        }


        public double getTotalTrasladosBaseIVA0()
        {
            return TotalTrasladosBaseIVA0;
        }


        public double getTotalTrasladosImpuestoIVA0()
        {
            return TotalTrasladosImpuestoIVA0;
        }


        public double getTotalTrasladosBaseIVAExento()
        {
            return TotalTrasladosBaseIVAExento;
        }


        public double getMontoTotalPagos()
        {
            return MontoTotalPagos;
        }
    }
}
