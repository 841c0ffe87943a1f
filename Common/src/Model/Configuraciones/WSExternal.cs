/*
 * Connection parts for an external web service, stored as strings and disabled by default.
 */
namespace Common.src.Model.Configuraciones
{
    public class WSExternal
    {
        public string Schema { get; set; }
        public string Host { get; set; }
        public string Port { get; set;  }
        public string IsWSExternal { get; set; } = "false";
    }
}
