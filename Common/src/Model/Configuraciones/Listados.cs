/*
 * Menu visibility switches for the SAT, local, all and retention listings, each a string
 * defaulting to "true".
 */
namespace Common.src.Model.Configuraciones
{
    public class Listados
    {
        public string IsMenuListadoSAT { get; set; } = "true";
        public string IsMenuListadoLocal { get; set; } = "true";
        public string IsMenuListadoTodos { get; set; } = "true";
        public string IsMenuListadoRetencion { get; set; } = "true";
    }
}
