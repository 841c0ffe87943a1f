/*
 * Holds a customs record for a document, keyed by UUID: its number, date and customs office.
 */
using System;

namespace Common.src.Model
{
    public class InformacionAduaneraModel
    {
        public string UUID { get; set; }
        public string Numero { get; set; }
        public DateTime Fecha { get; set; }
        public string Aduana { get; set; }
    }
}
