/*
 * Holds one fiscal legend's disposition, norm and text. LeyendasFiscalesModel's concat methods
 * read these lowercase members.
 */
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;

namespace Common.src.Model
{
    public class LeyendaModel
    {
        public string UUID { get; set; }
        public string disposicionFiscal { get; set; }

        public string norma { get; set; }

        public string textoLeyenda { get; set; }

        public string IdGuidLeyenda { get; set; }

        public string IdGuidLeyendasFiscales { get; set; }

        public string Procedencia { get; set; }

    }
}
