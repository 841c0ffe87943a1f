/*
 * Holds an employee's contract terms as plain fields, and no setter validates anything. The
 * constructor sets only the contract type and the regime type. The working-day type and the start
 * date stay null until their setters are called.
 */
using System;

namespace CFDI.src.Complementos.Nomina
{
    public class Contrato
    {
        private String tipoContrato;
        private String tipoJornada;
        /// <summary>
        /// Nullable, so an unset start date stays distinct from a real date; callers must handle
        /// null from the getter.
        /// </summary>
        private DateTime? fechaInicioRelacionLaboral;
        private String tipoRegimen;

        /// <summary>
        /// Either argument may be null, and nothing here rejects it.
        /// </summary>
        public Contrato(String tipoContrato, String tipoRegimen) 
        {
            this.tipoContrato = tipoContrato;
            this.tipoRegimen = tipoRegimen;
        }
        public void setTipoContrato(String tipoContrato) 
        {
            this.tipoContrato = tipoContrato;
        }
        public String getTipoContrato()
        {
            return this.tipoContrato;
        }
        public void setTipoJornada(String tipoJornada) 
        {
            this.tipoJornada = tipoJornada;
        }
        public String getTipoJornada()
        {
            return this.tipoJornada;
        }
        /// <summary>
        /// No entidades con fines no lucrativos
        /// </summary>
        public void setFechaInicioRelacionLaboral(DateTime? fechaInicioRelacionLaboral)
        {
            this.fechaInicioRelacionLaboral = fechaInicioRelacionLaboral;
        }
        /// <summary>
        /// No entidades con fines no lucrativos
        /// </summary>
        public DateTime? getFechaInicioRelacionLaboral()
        {
            return this.fechaInicioRelacionLaboral;
        }
        public void setTipoRegimen(String tipoRegimen)
        {
            this.tipoRegimen = tipoRegimen;
        }
        public String getTipoRegimen()
        {
            return this.tipoRegimen;
        }
    }
}
