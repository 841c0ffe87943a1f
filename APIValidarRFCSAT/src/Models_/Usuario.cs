/*
 * Credentials that UserAgent sends as Basic authentication when no id/key pair is given, with RFC
 * as the user name plus the password.
 */
using Newtonsoft.Json;

namespace APIValidarRFCSAT.src.Models_
{
    public class Usuario
    {
        [JsonProperty("rfc")]
        public string RFC { get; set; }
        [JsonProperty("password")]
        public string Password { get; set; }
        public Usuario()
        {
        }
    }
}
