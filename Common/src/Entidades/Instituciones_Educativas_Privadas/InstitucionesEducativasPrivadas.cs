/*
 * Row for the InstitucionesEducativasPrivadas table, keyed by an int and holding a student's CURP
 * and name, an educational level, an authorization code and a payer RFC for one voucher concept.
 * IdGuidConcepto and UUID convert through ConvertToLower.UUID on set and get. Comprobante exposes
 * the related voucher object.
 */
using Common.src.Utilerias;

using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Common.src.Entidades.Instituciones_Educativas_Privadas
{
    [Table("InstitucionesEducativasPrivadas")]
    public class InstitucionesEducativasPrivadas
    {
        [Key]
        public int IdinstitucionesEducativasPrivadas { get; set; }

        private string idGuidConcepto;

        public string IdGuidConcepto
        {
            get { return ConvertToLower.UUID(idGuidConcepto); }
            set { idGuidConcepto = ConvertToLower.UUID(value); }
        }

        public string Version { get; set; }

        public string CURP { get; set; }

        public string NombreAlumno { get; set; }

        public string NivelEducativo { get; set; }

        public string AutRVOE { get; set; }

        public string RfcPago { get; set; }

        public string Procedencia { get; set; }

        private string uuid;
        public string UUID
        {
            get { return ConvertToLower.UUID(uuid); }
            set { uuid = ConvertToLower.UUID(value); }
        }

        /// <summary>
        /// Navigation to the Comprobante entity; nothing in this class sets or fills it.
        /// </summary>
        public Comprobante Comprobante { get; set; }
    }
}
