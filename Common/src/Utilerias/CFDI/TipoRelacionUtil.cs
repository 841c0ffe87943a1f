/*
 * Pairs descriptions of how a document relates to earlier ones with two-digit string keys "01" to
 * "09", with one static factory per relation. Each call builds a new instance whose key and
 * description stay editable through properties, and ToString joins them as "key-description".
 */
namespace Common.src.Utilerias.CFDI
{
    public class TipoRelacionUtil
    {
        public static string NOTA_CREDITO = "Nota de crédito de los documentos relacionados";
        public static string NOTA_DEBITO = "Nota de débito de los documentos relacionados";
        public static string DEVOLUCION_MERCANCIA = "Devolución de mercancía sobre facturas o traslados previos";
        public static string SUSTITUCION_CFDI = "Sustitución de los CFDI previos";
        public static string TRASLADADOS_MERCANCIAS = "Traslados de mercancias facturados previamente";
        public static string FACTURA_GENERADA_TRASLADOS = "Factura generada por los traslados previos";
        public static string CFDI_APLICACION_ANTICIPO = "CFDI por aplicación de anticipo";
        public static string FACTURA_GENERADA_PAGOS_PARCIALIDADES = "Factura generada por pagos en parcialidades";
        public static string FACTURA_GENERADA_PAGOS_DIFERIDOS = "Factura generada por pagos diferidos";

        
        /// <summary>
        /// The constructor, the only one, replaces these empty-string defaults, so they never
        /// survive into a constructed instance; a null argument leaves the field null.
        /// </summary>
        private string _clave = "";
        private string _descripcion = "";

        public TipoRelacionUtil(string clave, string descripcion)
        {
            _clave = clave;
            _descripcion = descripcion;
        }

        /// <summary>
        /// Returns a fresh object per call, so changing Descripcion on one result does not change
        /// what later calls return. Equals is not overridden, so two results compare unequal as
        /// references.
        /// </summary>
        public static TipoRelacionUtil _NOTA_CREDITO()
        {
            return new TipoRelacionUtil("01", NOTA_CREDITO);
        }


        public static TipoRelacionUtil _NOTA_DEBITO()
        {
            return new TipoRelacionUtil("02", NOTA_DEBITO);
        }

        public static TipoRelacionUtil _DEVOLUCION_MERCANCIA()
        {
            return new TipoRelacionUtil("03", DEVOLUCION_MERCANCIA);
        }

        public static TipoRelacionUtil _SUSTITUCION_CFDI()
        {
            return new TipoRelacionUtil("04", SUSTITUCION_CFDI);
        }

        public static TipoRelacionUtil _TRASLADADOS_MERCANCIAS()
        {
            return new TipoRelacionUtil("05", TRASLADADOS_MERCANCIAS);
        }

        public static TipoRelacionUtil _FACTURA_GENERADA_TRASLADOS()
        {
            return new TipoRelacionUtil("06", FACTURA_GENERADA_TRASLADOS);
        }

        public static TipoRelacionUtil _CFDI_APLICACION_ANTICIPO()
        {
            return new TipoRelacionUtil("07", CFDI_APLICACION_ANTICIPO);
        }

        public static TipoRelacionUtil _FACTURA_GENERADA_PAGOS_PARCIALIDADES()
        {
            return new TipoRelacionUtil("08", FACTURA_GENERADA_PAGOS_PARCIALIDADES);
        }

        public static TipoRelacionUtil _FACTURA_GENERADA_PAGOS_DIFERIDOS()
        {
            return new TipoRelacionUtil("09", FACTURA_GENERADA_PAGOS_DIFERIDOS);
        }

     


        public string Descripcion
        {
            get => _descripcion;
            set
            {
                _descripcion = value;
            }
        }

        /// <summary>
        /// There is no validation on set, so Clave can take any value, including one outside "01"
        /// to "09".
        /// </summary>
        public string Clave
        {
            get => _clave;
            set
            {
                _clave = value;
            }
        }

        /// <summary>
        /// Example: _SUSTITUCION_CFDI() renders as "04-Sustitución de los CFDI previos".
        /// </summary>
        public override string ToString()
        {
            return this.Clave + "-" + this.Descripcion;
        }


    }
}
