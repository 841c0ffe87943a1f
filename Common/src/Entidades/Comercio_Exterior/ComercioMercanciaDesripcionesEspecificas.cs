/*
 * Specific description of one goods line (make, model, sub-model, serial number) for the
 * comercioMercanciaDesripcionesEspecificas table. It points to its ComercioMercancia parent
 * through IdGuidComercioMercancia. That link, the row's own id and UUID each convert through
 * Utilerias.ConvertToLower.UUID when set and when read.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Common.src.Entidades.Comercio_Exterior
{

    [Table("comercioMercanciaDesripcionesEspecificas")]
    public class ComercioMercanciaDesripcionesEspecificas
    {
        
        public string uuid;
        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID
        {
            get { return Utilerias.ConvertToLower.UUID(uuid); }
            set { uuid = Utilerias.ConvertToLower.UUID(value); }
        }


        private string idGuidComercioMercancia;
        private string idGuidMercanciaDescripcionEspecifica;

        public string IdGuidMercanciaDescripcionEspecifica
        {
            get { return Utilerias.ConvertToLower.UUID(idGuidMercanciaDescripcionEspecifica); }
            set { idGuidMercanciaDescripcionEspecifica = Utilerias.ConvertToLower.UUID(value); }
        }

        public string Marca { get; set; }

        public string Modelo { get; set; }

        public string SubModelo { get; set; }

        public string NumeroSerie { get; set; }

        /// <summary>
        /// Holds the parent ComercioMercancia id; it matches that class's IdGuidComercioMercancia
        /// because both sides apply the same conversion.
        /// </summary>
        public string IdGuidComercioMercancia
        {
            get { return Utilerias.ConvertToLower.UUID(idGuidComercioMercancia); }
            set { idGuidComercioMercancia = Utilerias.ConvertToLower.UUID(value); }
        }

        public string Procedencia { get; set; }
    }
}
