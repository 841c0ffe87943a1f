using Newtonsoft.Json;                 // Gerera los JSON's y hace el DeserializeObject de los JSON's de respuesta


namespace BelvaRo.src
{
    /// <summary>
    /// Esta clase manejara todos los datos de la respuesta del JSON de Meta
    /// </summary>
    public class Meta
    {
        /// <summary>
        /// ERRORPROCESO maps to Status; IxneToImpl treats "301" as an error and throws Mensaje.
        /// </summary>
        [JsonProperty(PropertyName = "ERRORPROCESO")]
        public string Status { get; set; }

        [JsonProperty(PropertyName = "MENSAJE")]
        public string Mensaje { get; set; }

        /// <summary>
        /// JsonConvert needs this parameterless constructor to create Meta before filling its
        /// properties.
        /// </summary>
        public Meta() {}

    }

    public class Proxy {

        public bool IsProxy { get; set; }
        public string Host { get; set; }
        public int Port { get; set; }

        public Proxy() { }

    }
}
