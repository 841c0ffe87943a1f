using CFDI.src.Utils;

namespace CFDI.src.Complementos.Nomina
{
    public class AccionesTitulo
    {
        private double valorMercado;
        private double precioAlOtorgarse;
        public string uuid { get; set; }

        /// <summary>
        /// The constructor stores both amounts without the isMayorACero check that the setters
        /// apply, so values given here are never validated.
        /// </summary>
        public AccionesTitulo(double valorMercado, double precioAlOtorgarse) 
        {
            this.valorMercado = valorMercado;
            this.precioAlOtorgarse = precioAlOtorgarse;
        }
        /// <summary>
        /// No entidades con fines no lucrativos
        /// </summary>
        public void setValorMercado(double valorMercado) 
        {
            // Validation runs before the assignment, so a rejected amount leaves the previous
            // value in place.
            CFDIUtils.isMayorACero(valorMercado);
            this.valorMercado = valorMercado;
        }
        /// <summary>
        /// No entidades con fines no lucrativos
        /// </summary>
        public double getValorMercado() 
        {
            return this.valorMercado;
        }
        /// <summary>
        /// No entidades con fines no lucrativos
        /// </summary>
        public void setPrecioAlOtorgarse(double precioAlOtorgarse) 
        {
            CFDIUtils.isMayorACero(precioAlOtorgarse);
            this.precioAlOtorgarse = precioAlOtorgarse;
        }
        /// <summary>
        /// No entidades con fines no lucrativos
        /// </summary>
        public double getPrecioAlOtorgarse() 
        {
            return this.precioAlOtorgarse;
        }
    }
}
