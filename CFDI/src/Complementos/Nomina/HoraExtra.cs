/*
 * Carries one overtime entry: days, hour type, number of hours and amount paid. These are set
 * through the constructor or through setters, and the class has value-based Equals and a hash
 * built from the type and the amount.
 */
using CFDI.src.Utils;
using System;

namespace CFDI.src.Complementos.Nomina
{
    public class HoraExtra
    {
        public int dias;
        public string tipoHoras;
        public int horasExtras;
        public double importePagado;
        public string uuid { get; set; }

        /// <summary>
        /// Unlike the setters, the constructor stores its arguments without calling isMayorACero.
        /// </summary>
        public HoraExtra(int dias, string tipoHoras, int horasExtras, double importePagado)
        {
            this.dias = dias;
            this.tipoHoras = tipoHoras;
            this.horasExtras = horasExtras;
            this.importePagado = importePagado;
        }

        public void setDias(int dias)
        {
            // The check runs before the assignment, so if it throws, the field keeps its old
            // value.
            CFDIUtils.isMayorACero(dias);
            this.dias = dias;
        }

        public int getDias()
        {
            return dias;
        }

        public void setTipoHoras(string tipoHoras)
        {
            this.tipoHoras = tipoHoras;
        }

        public string getTipoHoras()
        {
            return tipoHoras;
        }

        public void setHorasExtras(int horasExtras)
        {
            CFDIUtils.isMayorACero(horasExtras);
            this.horasExtras = horasExtras;
        }

        public int getHorasExtras()
        {
            return horasExtras;
        }

        public void setImportePagado(double importePagado)
        {
            importePagado.isMayorACero();
            this.importePagado = importePagado;
        }

        public double getImportePagado()
        {
            return importePagado;
        }

        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            HoraExtra a = (HoraExtra)obj;
            if ((this.dias != a.dias)
|| (this.tipoHoras != a.tipoHoras)
|| (this.horasExtras != a.horasExtras)
|| (this.importePagado != a.importePagado))
            {
                return base.Equals(obj);
            }
            return true;
        }

        public override int GetHashCode()
        {
            // Uses only tipoHoras, with null counted as empty, and importePagado. Equals also
            // requires both of these to match, so equal entries share a hash, and dias and
            // horasExtras do not affect it.
            return (this.tipoHoras ?? "").GetHashCode() ^ this.importePagado.GetHashCode();
        }
    }
}
