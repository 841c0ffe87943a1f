/*
 * Input for one validation: the RFC to check, the Basic-auth user, an optional proxy, and an
 * optional id/key pair. When Id and Key are both non-blank, RequestFactory uses the v2 path and
 * header authentication.
 */
using Newtonsoft.Json;

namespace APIValidarRFCSAT.src.Models_
{
    public class ParametrosValidar
    {

        [JsonProperty("rfc")]
        public string RFC { get; set; }

        [JsonProperty("usuario")]
        public Usuario Usuario { get; set; }

        [JsonProperty("proxy")]
        public Proxy Proxy { get; set; }

        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }

        [JsonProperty("key", NullValueHandling = NullValueHandling.Ignore)]
        public string Key { get; set; }
    }
}
