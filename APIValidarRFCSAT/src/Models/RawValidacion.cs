/*
 * Shape of the service's JSON body for both 200 and 422 responses. Fields missing from the JSON
 * keep their initial values, so RFC and Mensaje default to "" and both flags default to false.
 */
using APIValidarRFCSAT.src.Models.Parse;
using Newtonsoft.Json;

namespace APIValidarRFCSAT.src.Models
{
    public class RawValidacion
    {
        [JsonProperty("rfc")]
        public string RFC { get; set; } = "";

        [JsonProperty("mensaje")]
        public string Mensaje { get; set; } = "";

        [JsonProperty("estatus")]
        public bool Estatus { get; set; } = false;

        [JsonProperty("lco")]
        public bool LCO { get; set; } = false;

        [JsonProperty("nomina", NullValueHandling = NullValueHandling.Ignore)]
        public Nomina Nomina { get; set; }
    }
}
