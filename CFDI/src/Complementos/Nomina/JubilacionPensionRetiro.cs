/*
 *
Opcional cuando se trate de pensiones, jubilaciones o haberes de retiro otorgados en una exhibición, acumulable de acuerdo
a lo establecido en el artículo 93 fracción XVI de la Ley del ISR.
*/

using CFDI.src.Utils;

namespace CFDI.src.Complementos.Nomina
{
    /// <summary>
    /// The three amounts are alternatives: a one-time total or else the partial total and daily
    /// amount; nothing here enforces which ones are set, and unset ones stay 0.
    /// </summary>
    public class JubilacionPensionRetiro
    {
        /// <summary>
        /// Atributos condicional si al menos uno no se específica el atributo totalParcialidad o MontoDiario
        /// </summary>
        private double totalUnaExhibicion;
        private double totalParcialidad;
        private double montoDiario;
        private Ingreso ingreso;
        public string uuid { get; set; }

        /// <summary>
        /// The income object is kept by reference; a null ingreso is accepted.
        /// </summary>
        public JubilacionPensionRetiro(Ingreso ingreso)
        {
            this.ingreso = ingreso;
        }
        /// <param name="totalUnaExhibicion">Condicional si no se específica ninguno de los restantes atributos</param>
        public void setTotalUnaExhibicion(double totalUnaExhibicion)
        {
            CFDIUtils.isMayorACero(totalUnaExhibicion);
            this.totalUnaExhibicion = totalUnaExhibicion;
        }
        public double getTotalUnaExhibicion()
        {
            return this.totalUnaExhibicion;
        }
        /// <param name="totalParcialidad">Condicional si no se específica el atributos totalUnaExhibicion o montoDiario</param>
        public void setTotalParcialidad(double totalParcialidad)
        {
            CFDIUtils.isMayorACero(totalParcialidad);
            this.totalParcialidad = totalParcialidad;
        }
        public double getTotalParcialidad()
        {
            return this.totalParcialidad;
        }
        /// <param name="montoDiario">Condicional si no se específica el atributos totalUnaExhibicion o totalParcialidad</param>
        public void setMontoDiario(double montoDiario)
        {
            CFDIUtils.isMayorACero(montoDiario);
            this.montoDiario = montoDiario;
        }
        public double getMontoDiario()
        {
            return this.montoDiario;
        }
        public void setIngresos(Ingreso ingreso)
        {
            this.ingreso = ingreso;
        }
        public Ingreso getIngresos()
        {
            return this.ingreso;
        }
    }
}
