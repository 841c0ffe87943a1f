/*
 * Converts Configuracion objects to and from YAML text using YamlDotNet with default builder
 * settings. Both directions reject null, wait 10 ms, and then do their work inside a lock on one
 * static object, so only one conversion runs at a time in the process.
 */
using System;
using Common.src.contractos;
using Common.src.Model.Configuraciones;
using YamlDotNet;
using YamlDotNet.Serialization;
using YamlDotNet.Serialization.NamingConventions;

namespace AccesoDatosYaml
{
    public class ConfiguracionReaderYaml : IConfiguracionReader<Configuracion>, ISerializador<Configuracion>
    {
        /// <summary>
        /// Static, so every instance shares this one lock, for reads and writes alike.
        /// </summary>
        static private Object _locker = new Object();

        public Configuracion deserializar(string yamlInput)
        {
            if (yamlInput==null)
            {
                throw new ArgumentNullException("yamlInput");
            }

            System.Threading.Thread.Sleep(10);

            lock (_locker)
            {
                // A fresh deserializer with default settings is built on each call, so YAML keys
                // must match the property names exactly.
                IDeserializer deserializador = new DeserializerBuilder().Build();
                return deserializador.Deserialize<Configuracion>(yamlInput);
            }
        }

        public string serializar(Configuracion value)
        {
            if (value==null)
            {
                throw new ArgumentNullException("value");
            }
            String yalm = "";

            System.Threading.Thread.Sleep(10);

            lock (_locker)
            {
                // Default settings also apply here, so the property names are written unchanged as
                // keys.
                ISerializer serializador = new SerializerBuilder().Build();
                yalm = serializador.Serialize(value);
            }

            return yalm;
        }
    }
}
