/*
 * Records one ZIP package in table ZIPWSSAT, keyed by the integer IdZIPWSSAT, with the query UUID,
 * the package's own UUIDZIP, two paths and an integer total.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Common.src.Entidades.Certificados
{
    [Table("ZIPWSSAT")]
    public class ZIPWSSAT
    {
        [System.ComponentModel.DataAnnotations.Key]
        public int IdZIPWSSAT { get; set; }
        public string UUID { get; set; }
        public string PathZIP { get; set; }
        public string UUIDZIP { get; set; }
        public string PathZIPFull { get; set; }
        public int Total { get; set; }
    }
}
