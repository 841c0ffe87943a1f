/*
 * Proxy settings kept as strings; getPortInt returns 0 when Port is null, otherwise
 * Convert.ToInt32 of it, which throws FormatException on non-numeric text.
 */
using System;

namespace Common.src.Model.Configuraciones
{
    public class Proxy
    {
        public string IsProxy { get; set; } = "false";
        public string Host { get; set; }
        public string Port { get; set; }
        public int getPortInt() 
        {
            var port = 0;
            if (Port != null)
            {
                port = Convert.ToInt32(Port);
            }
            return port;

        }
    }
}
