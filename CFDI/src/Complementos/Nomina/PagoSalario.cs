/*
 * Plain holder for salary-payment data: the payment periodicity required by the constructor, bank,
 * account, payment date and two salary amounts. The constructor stores periodicidadPago with no
 * check. Only the two amount setters pass their value through CFDIUtils.isMayorACero before
 * storing it. Every getter returns the stored value unchanged.
 */
using System;
using CFDI.src.Utils;

namespace CFDI.src.Complementos.Nomina
{
    public class PagoSalario
    {
        private String periodicidadPago;
        private String banco;
        private double salarioBaseCoutaAportaciones;
        private double salarioDiarioIntegrado;
        private String cuentaBancaria;
        private FechaPago fechaPago;

        public PagoSalario(String periodicidadPago)
        {
            this.periodicidadPago = periodicidadPago;
        }

        public void setPeriodicidadPago(String periodicidadPago)
        {
            this.periodicidadPago = periodicidadPago;
        }

        public String getPeriodicidadPago()
        {
            return periodicidadPago;
        }

        public void setBanco(String banco)
        {
            this.banco = banco;
        }

        public String getCuentaBancaria()
        {
            return cuentaBancaria;
        }

        public void setCuentaBancaria(String cuentaBancaria)
        {
            this.cuentaBancaria = cuentaBancaria;
        }

        public String getBanco()
        {
            return banco;
        }

        /// <summary>
        /// Validated before it is stored; an exception from CFDIUtils.isMayorACero leaves the
        /// previous value in place.
        /// </summary>
        public void setSalarioBaseCoutaAportaciones(double salarioBaseCoutaAportaciones)
        {
            CFDIUtils.isMayorACero(salarioBaseCoutaAportaciones);
            this.salarioBaseCoutaAportaciones = salarioBaseCoutaAportaciones;
        }

        public double getSalarioBaseCoutaAportaciones()
        {
            return salarioBaseCoutaAportaciones;
        }

        public void setSalarioDiarioIntegrado(double salarioDiarioIntegrado)
        {
            CFDIUtils.isMayorACero(salarioDiarioIntegrado);
            this.salarioDiarioIntegrado = salarioDiarioIntegrado;
        }

        /// <summary>
        /// Returns salarioDiarioIntegrado, which is set through setSalarioDiarioIntegrado.
        /// </summary>
        public double getSalarioDiarioIntegredo()
        {
            return salarioDiarioIntegrado;
        }

        public void setFechaPago(FechaPago fechaPago)
        {
            this.fechaPago = fechaPago;
        }

        public FechaPago getFechaPago()
        {
            return fechaPago;
        }

    }
}
