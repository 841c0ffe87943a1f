/*
 * Models an entry as a clave and description pair, with one factory per known entry. Each factory
 * pairs a description field with a two-digit clave from "01" to "09". ToString joins both, so
 * _TRANSFERENCIA_ELECTRONICA_FONDOS() prints "02 - Transferencia electrónica de fondos".
 */
namespace Common.src.Utilerias
{
    public class FormaPagoRetencionUtil
    {
        /// <summary>
        /// The constructor overwrites these empty-string defaults, so a null argument leaves the
        /// field null.
        /// </summary>
        private string _clave = "";
        private string _descripcion = "";

        public FormaPagoRetencionUtil(string clave, string descripcion)
        {
            _clave = clave;
            _descripcion = descripcion;
        }

        public string Descripcion
        {
            get => _descripcion;
            set
            {
                _descripcion = value;
            }
        }

        public string Clave
        {
            get => _clave;
            set
            {
                _clave = value;
            }
        }

        /// <summary>
        /// String concatenation treats null as empty, so a null clave gives " - Efectivo" rather
        /// than an exception.
        /// </summary>
        public override string ToString()
        {
            return Clave + " - " + Descripcion;
        }

        /// <summary>
        /// These description fields are public, static and not readonly. Reassigning one changes
        /// the description of every instance its factory creates afterwards, while instances
        /// already created keep the old text.
        /// </summary>
        public static string EFECTIVO = "Efectivo";
        public static string TRANSFERENCIA_ELECTRONICA_FONDOS = "Transferencia electrónica de fondos";
        public static string TARJETA_CREDITO = "Tarjeta de crédito";
        public static string MONEDERO_ELECTRONICO = "Monedero electrónico";
        public static string DINERO_ELECTRONICO = "Dinero electrónico";
        public static string TARJETA_DEBITO = "Tarjeta de débito";
        public static string TARJETA_SERVICIOS = "Tarjeta de servicios";
        public static string INTERMEDIARIOS_PAGOS = "Intermediario pagos";
        public static string OTROS_INGRESOS_POR_PREMIOS = "Otros ingresos por premios, bonificaciones o análogos";

        /// <summary>
        /// Each factory call builds a new instance, so setting Clave or Descripcion on the result
        /// does not affect later calls or other instances.
        /// </summary>
        public static FormaPagoRetencionUtil _EFECTIVO()
        {
            return new FormaPagoRetencionUtil("01", EFECTIVO);
        }

        public static FormaPagoRetencionUtil _TRANSFERENCIA_ELECTRONICA_FONDOS()
        {
            return new FormaPagoRetencionUtil("02", TRANSFERENCIA_ELECTRONICA_FONDOS);
        }

        public static FormaPagoRetencionUtil _TARJETA_CREDITO()
        {
            return new FormaPagoRetencionUtil("03", TARJETA_CREDITO);
        }

        public static FormaPagoRetencionUtil _MONEDERO_ELECTRONICO()
        {
            return new FormaPagoRetencionUtil("04", MONEDERO_ELECTRONICO);
        }

        public static FormaPagoRetencionUtil _DINERO_ELECTRONICO()
        {
            return new FormaPagoRetencionUtil("05", DINERO_ELECTRONICO);
        }

        public static FormaPagoRetencionUtil _TARJETA_DEBITO()
        {
            return new FormaPagoRetencionUtil("06", TARJETA_DEBITO);
        }

        public static FormaPagoRetencionUtil _TARJETA_SERVICIOS()
        {
            return new FormaPagoRetencionUtil("07", TARJETA_SERVICIOS);
        }

        public static FormaPagoRetencionUtil _INTERMEDIARIOS_PAGOS()
        {
            return new FormaPagoRetencionUtil("08", INTERMEDIARIOS_PAGOS);
        }

        public static FormaPagoRetencionUtil _OTROS_INGRESOS_POR_PREMIOS()
        {
            return new FormaPagoRetencionUtil("09", OTROS_INGRESOS_POR_PREMIOS);
        }
    }
}
