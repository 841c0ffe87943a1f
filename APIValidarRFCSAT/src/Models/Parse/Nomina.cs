/*
 * Maps the nomina object in the service JSON. Ignore means a JSON null is not assigned to the
 * property, and null fields are left out when serializing.
 */
using Newtonsoft.Json;

namespace APIValidarRFCSAT.src.Models.Parse
{
    public class Nomina
    {
        [JsonProperty("SNCF", NullValueHandling = NullValueHandling.Ignore)]
        public string SNCF { get; set; }

        [JsonProperty("subContratacion", NullValueHandling = NullValueHandling.Ignore)]
        public string subContratacion { get; set; }
    }
}
