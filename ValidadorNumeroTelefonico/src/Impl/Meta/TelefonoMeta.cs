/*
 * Target of JSON deserialization of the service body. Property names match the JSON keys, and
 * missing keys leave defaults such as false for success and valid and null for error.
 */
namespace ValidadorNumeroTelefonico.src.Impl.Meta
{
    public class TelefonoMeta
    {
        public bool valid { get; set; }

        public string number { get; set; }

        public string local_format { get; set; }

        public string international_format { get; set; }

        public string country_prefix { get; set; }

        public string country_code { get; set; }

        public string country_name { get; set; }

        public string location { get; set; }

        public string carrier { get; set; }

        public string line_type { get; set; }

        public bool success { get; set; }

        public Error error { get; set; }

    }
}
