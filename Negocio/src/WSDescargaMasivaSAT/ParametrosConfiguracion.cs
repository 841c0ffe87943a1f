namespace WSDescargaMasivaSAT.src
{
    /// <summary>
    /// Configuración del programa que acompaña a la petición (rutas de descarga).
    /// </summary>
    public partial class Parametros
    {
        public Common.src.Model.Configuraciones.Configuracion Configuracion { get; set; }
    }
}
