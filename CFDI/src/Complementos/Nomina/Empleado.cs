using System;
using System.Collections.Generic;
using CFDI.src.Utils;

namespace CFDI.src.Complementos.Nomina
{
    public class Empleado
    {
        private CURP curp;
        /// <summary>
        /// No entidades con fines no lucrativos
        /// </summary>
        private String numeroSeguroSocial;
        /// <summary>
        /// Cuando no proporcionen la informacion del puesto estos atributos son obligatorios
        /// </summary>
        private String antiguidad;
        private String sindicalizado;
        private String tipoJornada;
        /// <summary>
        /// Public field, so callers can also replace or edit the list directly besides
        /// addSubContratacion.
        /// </summary>
        public List<SubContracion> subContrataciones;
        
        /// <summary>
        /// COndicional cuando no se especifique esta función el puesto de trabajo
        /// </summary>
        private String numeroEmpleado;
        private String departamento;
        private ActividadPuesto puesto;

        /// <summary>
        /// OPCIONAL PARA ENTIDADES SIN FINES NO LUCRATIVOS
        /// </summary>
        private String claveEntiedadFederativa;
        private Contrato contrato;
        private PagoSalario pagoSalario;
        public string uuid { get; set; }

        /// <summary>
        /// Only the CURP is required; the subcontracting list starts empty so addSubContratacion
        /// never hits null.
        /// </summary>
        public Empleado(CURP curp)
        {
            this.curp = curp;
            this.subContrataciones = new List<SubContracion>();
        }
        /// <summary>
        /// OPCIONAL PARA ENTIDADES SIN FINES NO LUCRATIVOS
        /// </summary>
        public void setNumeroSeguroSocial(String numeroSeguroSocial)
        {
            this.numeroSeguroSocial = numeroSeguroSocial;
        }
        public String getNumeroSeguroSocial()
        {
            return this.numeroSeguroSocial;
        }
        /// <summary>
        /// Cuando no se especifiquen los datos del puesto de trabajo
        /// </summary>
        public void setAntiguidad(String antiguidad)
        {
            this.antiguidad = antiguidad;
        }
        public String getAntiguidad()
        {
            return this.antiguidad;
        }
        public void setSindicalizado(String sindicalizado)
        {
            this.sindicalizado = sindicalizado;
        }
        public String getSindicalizado()
        {
            return this.sindicalizado;
        }
        /// <summary>
        /// Obligatorio Cuando no se proporcione la tipo de jornada
        /// </summary>
        public void setTipoJornada(String tipoJornada)
        {
            this.tipoJornada = tipoJornada;
        }
        public String getTipoJornada()
        {
            return this.tipoJornada;
        }
        /// <summary>
        /// COndicional cuando no se especifique esta función el puesto de trabajo
        /// </summary>
        public void setNumeroEmpleado(String numeroEmpleado)
        {
            this.numeroEmpleado = numeroEmpleado;
        }
        public String getNumeroEmpleado()
        {
            return this.numeroEmpleado;
        }
        /// <summary>
        /// COndicional cuando no se especifique esta función el puesto de trabajo
        /// </summary>
        public void setDepartamento(String departamento)
        {
            this.departamento = departamento;
        }
        public String getDepartamento()
        {
            return this.departamento;
        }
        /// <summary>
        /// OPCIONAL
        /// </summary>
        public void setActividadPuesto(ActividadPuesto puesto)
        {
            this.puesto = puesto;
        }
        public ActividadPuesto getActividadPuesto()
        {
            return this.puesto;
        }
        /// <summary>
        /// OPCIONAL PARA ENTIDADES SIN FINES NO LUCRATIVOS
        /// </summary>
        public void setClaveEntiedadFederativa(String claveEntiedadFederativa)
        {
            this.claveEntiedadFederativa = claveEntiedadFederativa;
        }
        public String getClaveEntiedadFederativa()
        {
            return this.claveEntiedadFederativa;
        }
        public void setContrato(Contrato contrato)
        {
            this.contrato = contrato;
        }
        public Contrato getContrato()
        {
            return this.contrato;
        }
        public void setPagoSalario(PagoSalario pagoSalario)
        {
            this.pagoSalario = pagoSalario;
        }
        public PagoSalario getPagoSalario()
        {
            return this.pagoSalario;
        }
        public void setCurp(CURP curp)
        {
            this.curp = curp;
        }
        public CURP getCurp()
        {
            return this.curp;
        }
        /// <summary>
        /// Duplicates and null are accepted; the list is appended to as given.
        /// </summary>
        public void addSubContratacion(SubContracion subContratacion)
        {
            this.subContrataciones.Add(subContratacion);
        }
        /// <summary>
        /// Returns the live list, so changes made by the caller affect this employee.
        /// </summary>
        public List<SubContracion> getSubcontratacion()
        {
            return this.subContrataciones;
        }
    }
}
