/*
 * Issuer row for the comercioEmisores table: a CURP, a street address, and links to its
 * ComercioExterior record and voucher. The issuer id, the ComercioExterior link and UUID keep
 * private backing fields and convert values through Utilerias.ConvertToLower.UUID on both set and
 * get. Every other property is stored exactly as assigned.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Common.src.Entidades.Comercio_Exterior
{

    [Table("comercioEmisores")]
    public class ComercioEmisores
    {
        private string uuid;
        private string idGuidComercioExterior;
        private string idGuidComercioEmisor;

        public string IdGuidComercioEmisor
        {
            get { return Utilerias.ConvertToLower.UUID(idGuidComercioEmisor); }
            set { idGuidComercioEmisor = Utilerias.ConvertToLower.UUID(value); }
        }

        public string Curp { get; set; }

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

        /// <summary>
        /// Links this issuer to a ComercioExterior row; that class runs its id through the same
        /// conversion, so both sides compare in converted form.
        /// </summary>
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
