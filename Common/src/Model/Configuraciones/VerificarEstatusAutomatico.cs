/*
 * Automatic status-check settings: off by default, totals kept as strings starting at "0", and
 * NumeroSubprocesos starting at 1.
 */
namespace Common.src.Model.Configuraciones
{
    public class VerificarEstatusAutomatico
    {
        public string IsVerificar { get; set; } = "false";

        public string TotalVigente { get; set; } = "0";

        public string TotalCancelado { get; set; } = "0";

        public string TotalNoEncontrado { get; set; } = "0";

        public int NumeroSubprocesos { get; set; } = 1;
    }
}
