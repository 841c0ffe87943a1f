/*
 * Pairs descriptions of a document's intended use with string keys made of a letter prefix and a
 * two-digit number, with one static factory per use. Keys are grouped by prefix: "G01" to "G03",
 * "I01" to "I08", "D01" to "D10", then the single entries "P01", "S01", "CP01" and "CN01". Each
 * factory call returns a new instance with editable Clave and Descripcion, and ToString joins them
 * as "key-description".
 */
namespace Common.src.Utilerias.CFDI
{
    public class UsoCFDIUtil
    {
       
        /// <summary>
        /// These descriptions are static and not readonly, and the factories read them when called,
        /// so each instance keeps the text present at its creation.
        /// </summary>
        public static string ADQUISICION_MERCACIAS = "Adquisición de mercancias";
        public static string DEVOLUCIONES_DESCUENTOS_BONIFICACIONES = "Devoluciones, descuentos o bonificaciones";
        public static string GASTOS_GENERAR = "Gastos en general";
        public static string CONSTRUCCIONES = "Construcciones";
        public static string MOBILARIO_EQUIPO_OFICINA_INVERSIONES = "Mobilario y equipo de oficina por inversiones";
        public static string EQUIPO_TRANSPORTE = "Equipo de transporte";
        public static string EQUIPO_COMPUTO_ACCESORIOS = "Equipo de computo y accesorios";
        public static string DADOS_TROQUELES_MOLDES_MATRICES_HERRAMENTAL = "Dados, troqueles, moldes, matrices y herramental";
        public static string COMUNICACIONES_TELEFONICAS = "Comunicaciones telefónicas";
        public static string COMUNICACIONES_SATELITALES = "Comunicaciones satelitales";
        public static string OTRA_MAQUINARIA_EQUIPO = "Otra maquinaria y equipo";
        public static string HONORARIO_MEDICO_DENTALES_GASTOS_HOSPITALARIOS = "Honorarios médicos, dentales y gastos hospitalarios.";
        public static string GASTOS_MEDICO_INCAPACIDAD_DISCAPACIDAD = "Gastos médicos por incapacidad o discapacidad";
        public static string GASTOS_FUNERALES = "Gastos funerales.";
        public static string DONATIVOS = "Donativos.";
        public static string INTERESES_REALES_EFECTIVAMENTE_PAGADOS_CREDITOS_HIPOTECARIOS = "Intereses reales efectivamente pagados por créditos hipotecarios (casa habitación).";
        public static string APORTACIONES_VOLUNTARIOS_SAT = "Aportaciones voluntarias al SAR.";
        public static string PRIMAS_SEGUROS_GASTOS_MEDICOS = "Primas por seguros de gastos médicos.";
        public static string GASTOS_TRANSPORTES_ESCOLAR_OBLIGATORIA = "Gastos de transportación escolar obligatoria.";
        public static string DEPOSITOS_CUENTAS_AHORRO = "Depósitos en cuentas para el ahorro, primas que tengan como base planes de pensiones.";
        public static string PAGOS_SERVICIOS_EDUCATIVOS = "Pagos por servicios educativos (colegiaturas)";
        public static string POR_DEFINIR = "Por definir";
        public static string SIN_EFECTO_FISCALES = "Sin efectos fiscales";
        public static string PAGOS = "Pagos";
        public static string NOMINAS = "Nóminas";

        



        /// <summary>
        /// The constructor overwrites these, so the empty defaults never reach a constructed
        /// instance; null arguments are stored as null.
        /// </summary>
        private string _clave = "";
        private string _descripcion = "";

        /// <summary>
        /// Accepts any pair without checking that key and description belong together; only the
        /// factories guarantee a matching pair.
        /// </summary>
        public UsoCFDIUtil(string clave, string descripcion)
        {
            _clave = clave;
            _descripcion = descripcion;
        }

        /// <summary>
        /// Each factory builds a new object, and Equals is not overridden. Compare uses by Clave,
        /// because the results of two calls are never equal as references.
        /// </summary>
        public static UsoCFDIUtil _ADQUISICION_MERCACIAS()
        {
            return new UsoCFDIUtil("G01", ADQUISICION_MERCACIAS);
        }


        public static UsoCFDIUtil _DEVOLUCIONES_DESCUENTOS_BONIFICACIONES()
        {
            return new UsoCFDIUtil("G02", DEVOLUCIONES_DESCUENTOS_BONIFICACIONES);
        }

        public static UsoCFDIUtil _GASTOS_GENERAR()
        {
            return new UsoCFDIUtil("G03", GASTOS_GENERAR);
        }

        /// <summary>
        /// The "I" group runs "I01" to "I08", in the same order in both key and file.
        /// </summary>
        public static UsoCFDIUtil _CONSTRUCCIONES()
        {
            return new UsoCFDIUtil("I01", CONSTRUCCIONES);
        }

        public static UsoCFDIUtil _MOBILARIO_EQUIPO_OFICINA_INVERSIONES()
        {
            return new UsoCFDIUtil("I02", MOBILARIO_EQUIPO_OFICINA_INVERSIONES);
        }

        public static UsoCFDIUtil _EQUIPO_TRANSPORTE()
        {
            return new UsoCFDIUtil("I03", EQUIPO_TRANSPORTE);
        }

        public static UsoCFDIUtil _EQUIPO_COMPUTO_ACCESORIOS()
        {
            return new UsoCFDIUtil("I04", EQUIPO_COMPUTO_ACCESORIOS);
        }

        public static UsoCFDIUtil _DADOS_TROQUELES_MOLDES_MATRICES_HERRAMENTAL()
        {
            return new UsoCFDIUtil("I05", DADOS_TROQUELES_MOLDES_MATRICES_HERRAMENTAL);
        }

        public static UsoCFDIUtil _COMUNICACIONES_TELEFONICAS()
        {
            return new UsoCFDIUtil("I06", COMUNICACIONES_TELEFONICAS);
        }

        public static UsoCFDIUtil _COMUNICACIONES_SATELITALES()
        {
            return new UsoCFDIUtil("I07", COMUNICACIONES_SATELITALES);
        }

        public static UsoCFDIUtil _OTRA_MAQUINARIA_EQUIPO()
        {
            return new UsoCFDIUtil("I08", OTRA_MAQUINARIA_EQUIPO);
        }

        /// <summary>
        /// Every group pads its number to two digits, so within a prefix the keys sort as text in
        /// file order; for example, "D10" for school fees follows "D09".
        /// </summary>
        public static UsoCFDIUtil _HONORARIO_MEDICO_DENTALES_GASTOS_HOSPITALARIOS()
        {
            return new UsoCFDIUtil("D01", HONORARIO_MEDICO_DENTALES_GASTOS_HOSPITALARIOS);
        }

        public static UsoCFDIUtil _GASTOS_MEDICO_INCAPACIDAD_DISCAPACIDAD()
        {
            return new UsoCFDIUtil("D02", GASTOS_MEDICO_INCAPACIDAD_DISCAPACIDAD);
        }

        public static UsoCFDIUtil _GASTOS_FUNERALES()
        {
            return new UsoCFDIUtil("D03", GASTOS_FUNERALES);
        }

        public static UsoCFDIUtil _DONATIVOS()
        {
            return new UsoCFDIUtil("D04", DONATIVOS);
        }

        public static UsoCFDIUtil _INTERESES_REALES_EFECTIVAMENTE_PAGADOS_CREDITOS_HIPOTECARIOS()
        {
            return new UsoCFDIUtil("D05", INTERESES_REALES_EFECTIVAMENTE_PAGADOS_CREDITOS_HIPOTECARIOS);
        }

        public static UsoCFDIUtil _APORTACIONES_VOLUNTARIOS_SAT()
        {
            return new UsoCFDIUtil("D06", APORTACIONES_VOLUNTARIOS_SAT);
        }

        public static UsoCFDIUtil _PRIMAS_SEGUROS_GASTOS_MEDICOS()
        {
            return new UsoCFDIUtil("D07", PRIMAS_SEGUROS_GASTOS_MEDICOS);
        }

        public static UsoCFDIUtil _GASTOS_TRANSPORTES_ESCOLAR_OBLIGATORIA()
        {
            return new UsoCFDIUtil("D08", GASTOS_TRANSPORTES_ESCOLAR_OBLIGATORIA);
        }

        public static UsoCFDIUtil _DEPOSITOS_CUENTAS_AHORRO()
        {
            return new UsoCFDIUtil("D09", DEPOSITOS_CUENTAS_AHORRO);
        }

        public static UsoCFDIUtil _PAGOS_SERVICIOS_EDUCATIVOS()
        {
            return new UsoCFDIUtil("D10", PAGOS_SERVICIOS_EDUCATIVOS);
        }

        public static UsoCFDIUtil _POR_DEFINIR()
        {
            return new UsoCFDIUtil("P01", POR_DEFINIR);
        }

        public static UsoCFDIUtil _SIN_EFECTO_FISCALES()
        {
            return new UsoCFDIUtil("S01", SIN_EFECTO_FISCALES);
        }

        /// <summary>
        /// The last two keys are four characters long ("CP01" and "CN01") with a two-letter prefix.
        /// Code that assumes three-character keys or a one-letter prefix will mishandle them.
        /// </summary>
        public static UsoCFDIUtil _PAGOS()
        {
            return new UsoCFDIUtil("CP01", PAGOS);
        }

        public static UsoCFDIUtil _NOMINAS()
        {
            return new UsoCFDIUtil("CN01", NOMINAS);
        }


    
    /// <summary>
    /// Setters apply only to the instance at hand; later factory calls still produce the original
    /// key and description.
    /// </summary>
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
        /// Example: _POR_DEFINIR() renders as "P01-Por definir", and _PAGOS() as "CP01-Pagos".
        /// </summary>
        public override string ToString()
        {
            return this.Clave + "-" + this.Descripcion;
        }


    }
}
