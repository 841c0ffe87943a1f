/*
 * Receiver row for the ComercioReceptores table: a tax registration number plus a full street
 * address, linked to a ComercioExterior record and a voucher. The receiver id, the
 * ComercioExterior link and UUID keep private backing fields and route every set and get through
 * Utilerias.ConvertToLower.UUID. Address fields are stored as given.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Common.src.Entidades.Comercio_Exterior
{

    [Table("ComercioReceptores")]
    public class ComercioReceptores
    {
        private string uuid;
        private string idGuidComercioExterior;
        private string idGuidComercioReceptor;

        /// <summary>
        /// Conversion happens in the setter, so the private field only ever receives the converted
        /// result of an assignment.
        /// </summary>
        public string IdGuidComercioReceptor
        {
            get { return Utilerias.ConvertToLower.UUID(idGuidComercioReceptor); }
            set { idGuidComercioReceptor = Utilerias.ConvertToLower.UUID(value); }
        }

        public string NumeroRegIdTrib { get; set; }

        public string Calle { get; set; }

        public string NumeroExterior { get; set; }

        public string NumeroInterior { get; set; }

        public string Colonia { get; set; }

        public string Localidad { get; set; }

        public string Referencia { get; set; }

        public string Municipio { get; set; }

        public string Estado { get; set; }

        public string Pais { get; set; }

        public string CodigoPostal { get; set; }

        public string IdGuidComercioExterior
        {
            get { return Utilerias.ConvertToLower.UUID(idGuidComercioExterior); }
            set { idGuidComercioExterior = Utilerias.ConvertToLower.UUID(value); }
        }

        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID
        {
            get { return Utilerias.ConvertToLower.UUID(uuid); }
            set { uuid = Utilerias.ConvertToLower.UUID(value); }
        }

        public string Procedencia { get; set; }
    }
}
