/*
 * Builds key and description objects for payment forms. Each factory pairs a fixed key with a
 * static description string, which is read when the factory is called. The keys are two-digit text
 * and are not contiguous: the factories produce 01–06, 08, 12–15, 17, 23–31 and 99. No lookup from
 * key to object exists, so callers pick an option by calling its factory and read Clave,
 * Descripcion or ToString from the result.
 */
namespace Common.src.Utilerias.CFDI
{
    public class FormaPagoUtil
    {
        /// <summary>
        /// These strings are not readonly. Reassigning one changes the description of every later
        /// factory result for that option, but not of objects already created.
        /// </summary>
        public static string EFECTIVO = "Efectivo";
        public static string CHEQUE_NOMINATIVO = "Cheque nominativo";
        public static string TRANSFERENCIA_ELECTRONICA_FONDOS = "Transferencia electrónica de fondos";
        public static string TARJETA_CREDITO = "Tarjeta de crédito";
        public static string MONEDERO_ELECTRONICO = "Monedero electrónico";
        public static string DINERO_ELECTRONICO = "Dinero electrónico";
        public static string VALES_DESPENSA = "Vales de despensa";
        public static string DACION_PAGO = "Dación en pago";
        public static string PAGO_SUBROGRACION = "Pago por subrogación";
        public static string PAGO_CONSIGNACION = "Pago por consignación";
        public static string CONDONACION = "Condonación";
        public static string COMPENSACION = "Compensación";
        public static string NOVACION = "Novación";
        public static string CONFUCION = "Confusión";
        public static string REMISION_DEUDA = "Remisión de deuda";
        public static string PRESCRIPCION_CADUCIDAD = "Prescripción o caducidad";
        public static string SASTIFACCION_ACREEDOR = "A satisfacción del acreedor";
        public static string TARJETA_DEBITO = "Tarjeta de débito";
        public static string TARJETA_SERVICIOS = "Tarjeta de servicios";
        public static string APLICACION_ANTICIPOS = "Aplicación de anticipos";
        public static string INTERMEDIARIOS_PAGOS = "Intermediario pagos";
        public static string POR_DEFINIR = "Por definir";
        private string _clave = "";
        private string _descripcion = "";

        /// <summary>
        /// Stores the arguments without any check, so keys outside the factory set, such as "07",
        /// can still be built directly.
        /// </summary>
        public FormaPagoUtil(string clave, string descripcion)
        {
            _clave = clave;
            _descripcion = descripcion;
        }

        /// <summary>
        /// Each call allocates a new instance, and the class does not override Equals, so results
        /// must be compared by Clave rather than by reference.
        /// </summary>
        public static FormaPagoUtil _EFECTIVO()
        {
            return new FormaPagoUtil("01", EFECTIVO);
        }

        public static FormaPagoUtil _CHEQUE_NOMINATIVO()
        {
            return new FormaPagoUtil("02", CHEQUE_NOMINATIVO);
        }

        public static FormaPagoUtil _TRANSFERENCIA_ELECTRONICA_FONDOS()
        {
            return new FormaPagoUtil("03", TRANSFERENCIA_ELECTRONICA_FONDOS);
        }

        public static FormaPagoUtil _TARJETA_CREDITO()
        {
            return new FormaPagoUtil("04", TARJETA_CREDITO);
        }

        public static FormaPagoUtil _MONEDERO_ELECTRONICO()
        {
            return new FormaPagoUtil("05", MONEDERO_ELECTRONICO);
        }

        public static FormaPagoUtil _DINERO_ELECTRONICO()
        {
            return new FormaPagoUtil("06", DINERO_ELECTRONICO);
        }

        /// <summary>
        /// The key jumps from "06" to "08" here; no factory produces "07", "09", "10" or "11".
        /// </summary>
        public static FormaPagoUtil _VALES_DESPENSA()
        {
            return new FormaPagoUtil("08", VALES_DESPENSA);
        }

        public static FormaPagoUtil _DACION_PAGO()
        {
            return new FormaPagoUtil("12", DACION_PAGO);
        }

        public static FormaPagoUtil _PAGO_SUBROGRACION()
        {
            return new FormaPagoUtil("13", PAGO_SUBROGRACION);
        }

        public static FormaPagoUtil _PAGO_CONSIGNACION()
        {
            return new FormaPagoUtil("14", PAGO_CONSIGNACION);
        }

        public static FormaPagoUtil _CONDONACION()
        {
            return new FormaPagoUtil("15", CONDONACION);
        }

        /// <summary>
        /// Keys "16" and "18" through "22" have no factory, so after "17" the next key is "23".
        /// </summary>
        public static FormaPagoUtil _COMPENSACION()
        {
            return new FormaPagoUtil("17", COMPENSACION);
        }

        public static FormaPagoUtil _NOVACION()
        {
            return new FormaPagoUtil("23", NOVACION);
        }

        public static FormaPagoUtil _CONFUCION()
        {
            return new FormaPagoUtil("24", CONFUCION);
        }

        public static FormaPagoUtil _REMISION_DEUDA()
        {
            return new FormaPagoUtil("25", REMISION_DEUDA);
        }

        public static FormaPagoUtil _PRESCRIPCION_CADUCIDAD()
        {
            return new FormaPagoUtil("26", PRESCRIPCION_CADUCIDAD);
        }

        public static FormaPagoUtil _SASTIFACCION_ACREEDOR()
        {
            return new FormaPagoUtil("27", SASTIFACCION_ACREEDOR);
        }

        public static FormaPagoUtil _TARJETA_DEBITO()
        {
            return new FormaPagoUtil("28", TARJETA_DEBITO);
        }

        public static FormaPagoUtil _TARJETA_SERVICIOS()
        {
            return new FormaPagoUtil("29", TARJETA_SERVICIOS);
        }

        public static FormaPagoUtil _APLICACION_ANTICIPOS()
        {
            return new FormaPagoUtil("30", APLICACION_ANTICIPOS);
        }

        public static FormaPagoUtil _INTERMEDIARIOS_PAGOS()
        {
            return new FormaPagoUtil("31", INTERMEDIARIOS_PAGOS);
        }

        /// <summary>
        /// "99" stands apart from the 01–31 range, so numeric range checks on Clave would have to
        /// allow for it.
        /// </summary>
        public static FormaPagoUtil _POR_DEFINIR()
        {
            return new FormaPagoUtil("99", POR_DEFINIR);
        }

        /// <summary>
        /// For example, _TRANSFERENCIA_ELECTRONICA_FONDOS() prints as "03-Transferencia electrónica
        /// de fondos".
        /// </summary>
        public override string ToString()
        {
            return this.Clave + "-" + Descripcion;
        }

        /// <summary>
        /// Read/write; a change affects only this instance and is reflected in ToString.
        /// </summary>
        public string Descripcion
        {
            get { return _descripcion; }
            set { _descripcion = value; }
        }

        public string Clave
        {
            get { return _clave; }
            set { _clave = value; }
        }
    }
}
