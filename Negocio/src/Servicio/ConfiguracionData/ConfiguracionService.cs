/*
 * Saves a Configuracion through the YAML layer. A ConfiguracionReaderYaml serializes it, then a
 * ConfigurationBuilderYaml built over that same reader adds it under the "appConfigurations" key.
 * Any exception is logged, with its inner exception when there is one, and then swallowed, so the
 * caller gets no sign that the save failed.
 */
using AccesoDatosYaml;
using Common.Loggin;
using Common.src.ConfiguracionImpl;
using Common.src.contractos;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Negocio.src.Contratos.ConfiguracionData;
using System;

namespace Negocio.src.Servicio.ConfiguracionData
{
	public class ConfiguracionService : IConfiguracionService
	{
		public void save(Configuracion configuracion)
		{
			try
			{
				IConfiguracionReader<Configuracion> configuracionReader = new ConfiguracionReaderYaml();
				configuracionReader.serializar(configuracion);
				IConfigurationBuilder configurationBuilderYaml = new ConfigurationBuilderYaml(configuracionReader);
				configurationBuilderYaml.Add("appConfigurations", configuracion);
				LoggerService.LogDebug("Cambios en el archivo de configuración, guardados correctamente.", TipoLog.LOG_INFO);
			}
			catch (Exception ex)
			{
				LoggerService.LogError("Guardando config file: " + ex.Message, TipoLog.LOG_INFO);
				if (ex.InnerException != null)
				{
					LoggerService.LogError("Save config file | Inner Exception | " + ex.InnerException.ToString(), TipoLog.LOG_INFO);
				}
			}
		}
	}
}
