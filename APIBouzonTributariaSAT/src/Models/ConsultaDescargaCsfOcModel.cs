using Newtonsoft.Json;

namespace APIBouzonTributariaSAT.src.Models
{
    /// <summary>
    /// JSON body of the requests; fields left null are not sent.
    /// </summary>
    public class ConsultaDescargaCsfOcModel
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string rfc { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string rfcContribuyente { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string password { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string X_CIEC { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string X_RFC { get; set; }
    }

    /// <summary>
    /// Progress of a request: EN_PROCESO while the document is made, then EXITO (or
    /// EXITO_WEBHOOK_ERROR) with the document, or another status on failure.
    /// </summary>
    public class ResponseProgreso
    {
        public string id { get; set; }
        public string status { get; set; }
        public string mensaje { get; set; }
        public document document { get; set; }
    }

    /// <summary>
    /// A produced document; pdf holds the file in base64 once it is downloaded.
    /// </summary>
    public class document
    {
        public string id { get; set; }
        public string pdf { get; set; }
    }
}
