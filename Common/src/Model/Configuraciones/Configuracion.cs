namespace Common.src.Model.Configuraciones
{
    /// <summary>
    /// Root of the application settings file. Every section is created up front, so a file that
    /// leaves a section out still gets that section's defaults.
    /// </summary>
    public class Configuracion
    {
        public Server Server { get; set; } = new Server();
        public Logging Logging { get; set; } = new Logging();
        public Storage Storage { get; set; } = new Storage();
        public Settings Settings { get; set; } = new Settings();
        public SettingsPagos SettingsPagos { get; set; } = new SettingsPagos();
        public Proxy Proxy { get; set; } = new Proxy();
        public Extras Extras { get; set; } = new Extras();
        public Bloqueo Bloqueo { get; set; } = new Bloqueo();
        public Listados Listado { get; set; } = new Listados();
        public Monitor Monitor { get; set; } = new Monitor();
        public ExportacionMasiva ExportacionMasiva { get; set; } = new ExportacionMasiva();
        public VerificarEstatusAutomatico VerificarEstatusAutomatico { get; set; } = new VerificarEstatusAutomatico();
        public PDF PDF { get; set; } = new PDF();
        public Reporte Reporte { get; set; } = new Reporte();
        public ReportePersonalizadoExcel ReportePersonalizadoExcel { get; set; } = new ReportePersonalizadoExcel();
        public WSExternal WSExternal { get; set; } = new WSExternal();
        public Marketing Marketing { get; set; } = new Marketing();
    }
}
