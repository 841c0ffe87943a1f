/*
 * Registration data that Base64String serializes as a one-element JSON array; the JsonProperty
 * names and Order values fix the keys and their sequence, while Credenciales and RepetPassword are
 * left out.
 */
using BelvaRo.src.Impl.Utils.Helpers;
using Newtonsoft.Json;

namespace BelvaRo.src.Impl
{
    public class Usuario
    {
        [JsonIgnore]
        public Credenciales Credenciales { get; set; }
        [JsonProperty(Order = 2,PropertyName = "RFC")]
        public string RFC { get; set; }
        [JsonProperty(Order = 8,PropertyName = "PASSWORD")]
        public string Password { get; set; }
        [JsonIgnore]
        public string RepetPassword { get; set; }
        [JsonProperty(Order = 1,PropertyName = "RAZONSOCIAL")]
        public string RAZONSOCIAL { get; set; }
        [JsonProperty(Order = 3, PropertyName = "CONTACTO")]
        public string Contacto { get; set; }
        /// <summary>
        /// Email goes out under the USER key.
        /// </summary>
        [JsonProperty(Order = 4,PropertyName = "USER")]
        public string Email { get; set; }
        [JsonProperty(Order = 5,PropertyName = "TELEFONOOFICINA")]
        public string TelefonoOficina { get; set; }
        [JsonProperty(Order = 6,PropertyName = "TELEFONOCASA")]
        public string TelefonoCasa { get; set; }
        [JsonProperty(Order = 7,PropertyName = "ORIGENBUSQUEDA")]
        public string ORIGENBUSQUEDA { get; set; }
        /// <summary>
        /// Sent as idplan with "37" unless the caller sets another value.
        /// </summary>
        [JsonProperty(Order = 9,PropertyName = "idplan")]
        public string IdPlan { get; set; } = "37";
    }
}
