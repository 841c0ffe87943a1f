/*
 * Maps a TipoConfiguration value to the reader that loads a Configuracion. YAML and JSON get their
 * readers, XML yields null, and any other value throws.
 */
using AccesoDatosJson;
using AccesoDatosYaml;
using Common.src.contractos;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using System;

namespace Negocio.src.Factories
{
    public class ConfiguracionFactory
    {

        public IConfiguracionReader<Configuracion> Build(TipoConfiguration tipoConfiguracion) {
            IConfiguracionReader<Configuracion> configuracionReader = null;
            switch (tipoConfiguracion) {
                // XML falls through with configuracionReader still null, so callers must check the
                // result before using it.
                case TipoConfiguration.XML:
                    break;
                case TipoConfiguration.YAML:
                    configuracionReader = new ConfiguracionReaderYaml();
                    break;
                case TipoConfiguration.JSON:
                    configuracionReader = new ConfiguracionReaderJson();
                    break;
                default:
                    throw new Exception("Tipo de configuracion no permita.");
            }
            return configuracionReader;
        }
    }
}
