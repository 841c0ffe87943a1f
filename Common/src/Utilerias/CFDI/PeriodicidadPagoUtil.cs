/*
 * Builds key and description objects for payment periodicities. The keys run from "01" to "10"
 * with no gaps, plus "99" for any other periodicity. Each factory creates a new instance, which
 * cannot be changed once built and is read through getClave, getDescripcion or ToString.
 */
namespace Common.src.Utilerias.CFDI
{
    public class PeriodicidadPagoUtil
    {
        public static string DIARIO = "Diario";
        public static string SEMANAL = "Semanal";
        public static string CATORCENAL = "Catorcenal";
        public static string QUINCENAL = "Quincenal";
        public static string MENSUAL = "Mensual";
        public static string BIMESTRAL = "Bimestral";
        public static string UNIDAD_OBRA = "Unidad obra";
        public static string COMISION = "Comisión";
        public static string PRECIO_ALZADO = "Precio alzado";
        public static string DECENAL = "Decenal";
        public static string OTRA_PERIODICIDAD = "Otra Periodicidad";
        /// <summary>
        /// Set only by the constructor and never reassigned, so a key and description stay paired
        /// for the life of the instance.
        /// </summary>
        private string clave;
        private string descripcion;

        public PeriodicidadPagoUtil(string clave, string descripcion)
        {
            this.clave = clave;
            this.descripcion = descripcion;
        }

        public static PeriodicidadPagoUtil _DIARIO()
        {
            return new PeriodicidadPagoUtil("01", DIARIO);
        }

        public static PeriodicidadPagoUtil _SEMANAL()
        {
            return new PeriodicidadPagoUtil("02", SEMANAL);
        }

        public static PeriodicidadPagoUtil _CATORCENAL()
        {
            return new PeriodicidadPagoUtil("03", CATORCENAL);
        }

        public static PeriodicidadPagoUtil _QUINCENAL()
        {
            return new PeriodicidadPagoUtil("04", QUINCENAL);
        }

        public static PeriodicidadPagoUtil _MENSUAL()
        {
            return new PeriodicidadPagoUtil("05", MENSUAL);
        }

        /// <summary>
        /// Declared before _BIMESTRAL but yields "07". The key is fixed by each factory, not by the
        /// order of declaration.
        /// </summary>
        public static PeriodicidadPagoUtil _UNIDAD_OBRA()
        {
            return new PeriodicidadPagoUtil("07", UNIDAD_OBRA);
        }

        /// <summary>
        /// Bimonthly is "06", so keys follow 05 monthly, 06 bimonthly, 07 unit of work.
        /// </summary>
        public static PeriodicidadPagoUtil _BIMESTRAL()
        {
            return new PeriodicidadPagoUtil("06", BIMESTRAL);
        }

        public static PeriodicidadPagoUtil _COMISION()
        {
            return new PeriodicidadPagoUtil("08", COMISION);
        }

        public static PeriodicidadPagoUtil _PRECIO_ALZADO()
        {
            return new PeriodicidadPagoUtil("09", PRECIO_ALZADO);
        }

        public static PeriodicidadPagoUtil _DECENAL()
        {
            return new PeriodicidadPagoUtil("10", DECENAL);
        }

        /// <summary>
        /// "99" lies outside the 01–10 run, so range checks on the key must allow for it.
        /// </summary>
        public static PeriodicidadPagoUtil _OTRA_PERIODICIDAD()
        {
            return new PeriodicidadPagoUtil("99", OTRA_PERIODICIDAD);
        }

        public string getDescripcion()
        {
            return descripcion;
        }

        public string getClave()
        {
            return clave;
        }

        /// <summary>
        /// For example, _CATORCENAL() gives "03-Catorcenal".
        /// </summary>
        public override string ToString()
        {
            return getClave() + "-" + getDescripcion();
        }
    }
}
