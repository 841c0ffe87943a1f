using Common.src.Enum;
using YamlDotNet.Serialization;

namespace Common.src.Model.Configuraciones
{
    /// <summary>
    /// Database connection settings. Port is text, and GestorBd falls back to SQLite when the
    /// config does not set it.
    /// </summary>
    public class Server
    {
        public string GestorBd { get; set; } = "SQLite";
        public string Host { get; set; }
        public string Port { get; set; }
        public string Database { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Ignored by YamlDotNet, so it is never written to the YAML file or read from it.
        /// </summary>
        [YamlIgnore()]
        public string Password2 { get; set; }
    }

    public class Logging
    {

        public LogLevel LogLevel { get; set; } = new LogLevel();
    }

    /// <summary>
    /// Default is filled from the static tipoLoggin when each LogLevel is created. Changing
    /// tipoLoggin later affects only instances created after the change.
    /// </summary>
    public class LogLevel
    {
        public static TipoLoggin tipoLoggin { get; set; } = TipoLoggin.INFO;
        public string Default { get; set; } = TipoLogginParse.TipoLogginParseToString(tipoLoggin);
    }

    /// <summary>
    /// Both groups are created up front, so a config that leaves out a section still gets its
    /// defaults.
    /// </summary>
    public class Settings
    {
        public LOCAL Local { get; set; } = new LOCAL();
        public SAT SAT { get; set; } = new SAT();
    }

    /// <summary>
    /// Se asigna true para el asignado inicial.
    /// </summary>
    public class SettingsPagos
    {
        /// <summary>
        /// These flags and numbers are strings, so readers must parse them. "0" is the starting
        /// interval.
        /// </summary>
        public string isConfiguracion { get; set; } = "true";

        public string Intervalo { get; set;  } = "0";
    }

    /// <summary>
    /// Se asigna true para el asignado inicial.
    /// </summary>
    public class LOCAL
    {
        /// <summary>
        /// Every switch is the text "true" or "false", not a bool. A config value with any other
        /// spelling is kept exactly as written.
        /// </summary>
        public string IsValidateSello { get; set; } = "true";

        /// <summary>
        /// Es para que valide mediante el Web Service su estado actual, siempre y cuando encuentre un status cancelado en local.
        /// </summary>
        public string IsValidateStatus { get; set; } = "true";

        /// <summary>
        /// Es para que revalide mediante el Web Service todos los estatus siempre y cuando estos sean diferentes de cancelado.
        /// </summary>
        public string IsRevalidarEstatus { get; set; }  = "true";
        /// <summary>
        /// This is "true" for Local but "false" for SAT.
        /// </summary>
        public string IsValidateRFCBlackList { get; set; } = "true";
        public string IsListadoPagos { get; set; } = "true";
        public string IsListadoCatalogos { get; set; } = "true";
        public string IsListadoTodos { get; set; } = "true";
        /// <summary>
        /// Off by default in both Local and SAT.
        /// </summary>
        public string IsBloquearDescripcionValidez { get; set; } = "false";
    }

    /// <summary>
    /// Se asigna true para el asignado inicial.
    /// </summary>
    public class SAT
    {
        /// <summary>
        /// The only check the SAT group has turned off by default.
        /// </summary>
        public string IsValidateRFCBlackList { get; set; }  = "false";
        public string IsListadoPagos { get; set; } = "true";
        public string IsListadoCatalogos { get; set; } = "true";
        public string IsListadoTodos { get; set; }  = "true";
        
        /// <summary>
        /// Es para que valide mediante el Web Service el estatus
        /// </summary>
        public string IsEstatus { get; set; } = "true";

        /// <summary>
        /// Es para que revalide mediante el Web Service todos los estatus siempre y cuando estos sean diferentes de cancelado.
        /// </summary>
        public string IsRevalidarEstatus { get; set; } = "true";
        public string IsBloquearDescripcionValidez { get; set; } = "false";
    }
}
