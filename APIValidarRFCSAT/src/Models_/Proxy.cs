/*
 * Proxy host and port, with the port read from the JSON field "puerto". RequestFactory sets
 * IsProxy, and that flag decides whether UserAgent installs a WebProxy.
 */
using Newtonsoft.Json;

namespace APIValidarRFCSAT.src.Models_
{
    public class Proxy
    {
        [JsonProperty("host")]
        public string Host { get; set; }
        [JsonProperty("puerto")]
        public int Port { get; set; }
        public bool IsProxy { get; set; } = false;
        public Proxy()
        {
        }
    }
}
