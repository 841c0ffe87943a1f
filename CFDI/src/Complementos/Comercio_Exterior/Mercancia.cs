/*
 * Describes one good in the foreign-trade complement: identification and tariff strings, customs
 * quantity and unit, customs unit value, dollar value, and a list of
 * ComercioDescripcionesEspecificas. The constructor creates that list empty, so
 * addDescripcionesEspecificas works at once. The numeric setters store their values without checks
 * and return them.
 */
using CFDI.src.Utils;
using System.Collections.Generic;

namespace CFDI.src.Complementos.Comercio_Exterior
{
    public class Mercancia
    {

        private string numeroIdentificacion;
        private string fraccionArancelaria;
        /// <summary>
        /// These doubles start at 0 and are set independently. valorDolares is not derived from
        /// cantidadAduana times valorUnitarioAduana: 3 units at 10.00 give no 30.00 here unless the
        /// caller sets it.
        /// </summary>
        private double cantidadAduana;
        private string unidadAduana;
        private double valorUnitarioAduana;
        private double valorDolares;

        /// <summary>
        /// The list is returned by reference. setDescripcionesEspecificas replaces it, and the
        /// getter returns whichever list was last set.
        /// </summary>
        private List<ComercioDescripcionesEspecificas> listaDescripciones;


        public Mercancia()
        {
            listaDescripciones = new List<ComercioDescripcionesEspecificas>();
        }


        public string setNumeroIdentificacion(string numeroIdentificacion)
        {
            return this.numeroIdentificacion = numeroIdentificacion;
        }


        public string getNumeroIdentificacion()
        {
            return numeroIdentificacion;
        }


        public string setFraccionArancelaria(string fraccionArancelaria)
        {
            return this.fraccionArancelaria = fraccionArancelaria;
        }


        public string getFraccionArancelaria()
        {
            return fraccionArancelaria;
        }


        public double setCantidadAduana(double cantidadAduana)
        {
            return this.cantidadAduana = cantidadAduana;
        }


        public double getCantidadAduana()
        {
            return cantidadAduana;
        }


        public string setUnidadAduana(string unidadAduana)
        {
            return this.unidadAduana = unidadAduana;
        }


        public string getUnidadAduana()
        {
            return unidadAduana;
        }


        public double setValorUnitarioAduana(double valorUnitarioAduana)
        {
            return this.valorUnitarioAduana = valorUnitarioAduana;
        }


        public double getValorUnitarioAduana()
        {
            return valorUnitarioAduana;
        }


        public double setValorDolares(double valorDolares)
        {
            return this.valorDolares = valorDolares;
        }


        public double getValorDolares()
        {
            return valorDolares;
        }


        public void setDescripcionesEspecificas(List<ComercioDescripcionesEspecificas> listaDescripciones)
        {
            this.listaDescripciones = listaDescripciones;
        }


        public List<ComercioDescripcionesEspecificas> getDescripcionesEspecificas()
        {
            return listaDescripciones;
        }


        /// <summary>
        /// Appends without a null check, and throws NullReferenceException if a null list was set
        /// earlier.
        /// </summary>
        public void addDescripcionesEspecificas(ComercioDescripcionesEspecificas descripcion)
        {
            listaDescripciones.Add(descripcion);
        }
    }
}
