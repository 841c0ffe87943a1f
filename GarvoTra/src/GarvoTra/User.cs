/*
 * User record: Id and Type map to the JSON keys "id" and "type", and the others use their property
 * names; ConsultaImp reads token from it.
 */
using Newtonsoft.Json;

namespace GarvoTra
{
    public class User
    {
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }
        public string username { get; set; }
        public string token { get; set; }
        public string password { get; set; }
        [JsonProperty(PropertyName = "type")]
        public string Type { get; set; }
    }
}
