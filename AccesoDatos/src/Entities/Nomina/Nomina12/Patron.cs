/*
 * Maps a V12Patron row with Curp, RegistroPatronal and RFCPatronOrigen text fields, a source and
 * an integer key. Three identifiers, IdGuidPatron, IdGuidNomina and UUID, are run through
 * ConvertToLower.UUID whenever they are assigned or read.
 */
using Common.src.Utilerias;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace AccesoDatos.Entities.Nomina.Nomina12
{
    [Table("V12Patron")]
    public class Patron
    {
        [Key]
        public int IdPatron { set; get; }

        private string idGuidPatron;

        public string IdGuidPatron
        {
            set => idGuidPatron = ConvertToLower.UUID(value);
            get => ConvertToLower.UUID(idGuidPatron);
        }

        public string Curp { set; get; }
        public string RegistroPatronal { set; get; }
        public string RFCPatronOrigen { set; get; }
        public string Procedencia { set; get; }

        private string idGuidNomina;

        public string IdGuidNomina
        {
            set => idGuidNomina = ConvertToLower.UUID(value);
            get => ConvertToLower.UUID(idGuidNomina);
        }

        private string uuid;

        /// <summary>
        /// Only UUID is validated, as required and at most 36 characters; IdGuidPatron and
        /// IdGuidNomina have no validation attributes.
        /// </summary>
        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID
        {
            set => uuid = ConvertToLower.UUID(value);
            get => ConvertToLower.UUID(uuid);
        }
    }
}
