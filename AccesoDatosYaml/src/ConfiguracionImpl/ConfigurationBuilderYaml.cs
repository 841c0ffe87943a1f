using System;
using System.IO;
using System.Text;
using Common.src.contractos;
using Common.src.Model.Configuraciones;

namespace Common.src.ConfiguracionImpl
{
    /// <summary>
    /// Saves a configuration as the YAML file "clave.yaml" in its own Storage.PathConfig folder (where
    /// Startup reads the settings), replacing
    /// the file if it exists; the text comes from the reader given to the constructor.
    /// </summary>
    public class ConfigurationBuilderYaml : IConfigurationBuilder
    {
        private readonly IConfiguracionReader<Configuracion> _configuracionReader;

        public ConfigurationBuilderYaml(IConfiguracionReader<Configuracion> configuracionReader)
        {
            _configuracionReader = configuracionReader ?? throw new ArgumentNullException(nameof(configuracionReader));
        }

        public void Add(string clave, Configuracion configuracion)
        {
            string yaml = _configuracionReader.serializar(configuracion);
            string ruta = Path.Combine(configuracion.Storage.PathConfig, clave + ".yaml");
            File.WriteAllText(ruta, yaml, new UTF8Encoding(false));
        }
    }
}
