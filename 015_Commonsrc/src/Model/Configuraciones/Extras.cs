using Common.src.Enum;

namespace Common.src.Model.Configuraciones
{
    /// <summary>
    /// IsDesarrollo starts as an empty string, not "false". Checks against "true" treat it as off.
    /// </summary>
    public class Extras
    {
        public string IsDesarrollo { get; set; } = "";
        public TipoLicenciamiento TipoLicenciamiento { get; set; } = TipoLicenciamiento.CSUATH;
    }
}
