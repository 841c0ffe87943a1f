/*
 * Parametros carries the RFC to look up, plus the optional Id/Key pair and Proxy that
 * RequestFactory reads. RFCNoEncontradoExeption only passes its message to Exception.
 */
using BlackList.src;
using System;

namespace BlackList
{
    public class Parametros
    {
        /// <summary>
        /// Both must be non-blank for RequestFactory to use the v2 path; with these defaults the v1
        /// path is used.
        /// </summary>
        public string Id { get; set; } = "";
        public string Key { get; set; } = "";
        private string _rfc;
        public Proxy Proxy { get; set; }

        public Parametros(string rfc)
        {
            _rfc = rfc;
        }

        public string getRFC()
        {
            return _rfc;
        }
    }

    public class RFCNoEncontradoExeption : Exception
    {
        public RFCNoEncontradoExeption(string message) : base(message)
        {
            try { }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
