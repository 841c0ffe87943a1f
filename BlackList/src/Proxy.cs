/*
 * Proxy settings for a request; IsProxy defaults to false and Port to 0.
 */
using System;

namespace BlackList.src
{
    public class Proxy
    {
        public bool IsProxy { get; set; } = false;
        public String Host { get; set; }
        public int Port { get; set; }
    }
}
