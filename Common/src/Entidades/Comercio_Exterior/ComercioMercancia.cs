/*
 * Goods line for the comercioMercancia table: an identification number, a tariff fraction, a
 * customs quantity, unit and unit value, and a dollar value. It belongs to a ComercioExterior
 * record through IdGuidComercioExterior and is itself the parent of
 * ComercioMercanciaDesripcionesEspecificas rows through IdGuidComercioMercancia. All three
 * identifiers convert through Utilerias.ConvertToLower.UUID on set and get.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Common.src.Entidades.Comercio_Exterior
{

    [Table("comercioMercancia")]
    public class ComercioMercancia
    {
        private string uuid;
        private string idGuidComercioExterior;
        private string idGuidComercioMercancia;

        public string IdGuidComercioMercancia
        {
            get { return Utilerias.ConvertToLower.UUID(idGuidComercioMercancia); }
            set { idGuidComercioMercancia = Utilerias.ConvertToLower.UUID(value); }
        }

        public string NumeroIdentificacion { get; set; }

        public string FraccionArancelaria { get; set; }

        /// <summary>
        /// Quantity and values are independent doubles; nothing here derives ValorDolares from
        /// them, so for example 3 × 10.5 is never filled in automatically.
        /// </summary>
        public double CantidadAduana { get; set; }

        public string UnidadAduana { get; set; }

        public double ValorUnitarioAduana { get; set; }

        public double ValorDolares { get; set; }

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
