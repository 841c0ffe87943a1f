/*
 * Carries a balance compensation made of a balance amount, its year as a string and a remaining
 * balance, plus two freely set identifier properties. The constructor stores all three values
 * directly, so only later calls to the two amount setters run them through CFDIUtils.isMayorACero.
 */
using System;
using CFDI.src.Utils;

namespace CFDI.src.Complementos.Nomina
{
    public class CompensacionSaldo
    {
        private double saldoFavor;
        private String ano;
        private double remanenteSaldoFavor;
        public string idOtroPago { get; set; }
        public string uuid { get; set; }

        public CompensacionSaldo(double saldoFavor, String ano, double remanenteSaldoFavor) 
        {
            this.saldoFavor = saldoFavor;
            this.ano = ano;
            this.remanenteSaldoFavor = remanenteSaldoFavor;
        }
        public void setSaldoFavor(double saldoFavor) 
        {
            CFDIUtils.isMayorACero(saldoFavor);
            this.saldoFavor = saldoFavor;
        }
        public double getSaldoFavor() 
        {
            return this.saldoFavor;
        }
        public void setAno(String ano) 
        {
            // The year is kept as text, with no check on its format or range.
            this.ano = ano;
        }
        public String getAno() 
        {
            return this.ano;
        }
        public void setRemanenteSaldoFavor(double remanenteSaldoFavor) 
        {
            CFDIUtils.isMayorACero(remanenteSaldoFavor);
            this.remanenteSaldoFavor = remanenteSaldoFavor;
        }
        public double getRemanenteSaldoFavor() 
        {
            return this.remanenteSaldoFavor;
        }
    }
}
