/*
 * Converts Configuracion objects to and from JSON text with Newtonsoft.Json, throwing
 * ArgumentNullException on null input before either conversion.
 */
using Newtonsoft.Json;
using System;
using Common.src.contractos;
using Common.src.Model.Configuraciones;


namespace AccesoDatosJson
{
    public class ConfiguracionReaderJson : IConfiguracionReader<Configuracion>, ISerializador<Configuracion>
    {
        public Configuracion deserializar(String jsonInput)
        {
            if (jsonInput == null)
            {
                throw new ArgumentNullException("jsonInput");
            }
            return JsonConvert.DeserializeObject<Configuracion>(jsonInput);
        }

        public String serializar(Configuracion value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            // Uses the library's default settings, so the output is unindented JSON that
            // deserializar reads back into a Configuracion.
            return JsonConvert.SerializeObject(value);
        }

    }
}
