/*
 * JSON shape for Json.NET: user maps to "user", Error to "errors", and contrataciones uses its own
 * property name.
 */
using GarvoTra;
using System.Collections.Generic;
using Newtonsoft.Json; 
namespace GarvoTra
{
    public class Autenticación
    {
        [JsonProperty(PropertyName = "user")]
        public User user { get; set; }
        [JsonProperty(PropertyName = "errors")]
        public string Error { get; set; }
        public List<DrariVex.Contratacion> contrataciones { get; set; }
    }
}
