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
        /// <summary>
        /// Companies the last automatic pass could not process, and whether that pass ran the new
        /// download version; both are saved by the automatic processing.
        /// </summary>
        public string[] ListaEmpresaFallida { get; set; }
        public string IsNuevaVersionCSAuto { get; set; }
    }
}
