/*
 * Carries maritime transport data for the goods section: permit, insurance, vessel identity and
 * dimensions, cargo type, shipping agent and voyage details. Its key
 * IdGuidMercanciasTransporteMaritimo and UUID both pass through ConvertToLower.UUID on write and
 * read. The link IdGuidCartaPorteMercancias is kept as given.
 */
using System.ComponentModel.DataAnnotations;
using Common.src.Utilerias;

namespace Common.src.Entidades.Carta_Porte.Mercancias.TransporteMaritimo
{
    public class CartaPorteMercanciasTransporteMaritimo
    {
        private string uuid;
        
        private string idGuidMercanciasTransporteMaritimo;
        /// <summary>
        /// CartaPorteTransporteMaritimoContenedor refers to this row through a property with the
        /// same name, and that property is not converted.
        /// </summary>
        public string IdGuidMercanciasTransporteMaritimo { get => ConvertToLower.UUID(idGuidMercanciasTransporteMaritimo); set => idGuidMercanciasTransporteMaritimo = ConvertToLower.UUID(value); }
        public string PermSCT { get; set; }
        public string NumPermisoSCT { get; set; }
        public string NombreAseg { get; set; }
        public string NumPolizaSeguro { get; set; }
        public string TipoEmbarcacion { get; set; }
        public string Matricula { get; set; }
        public string NumeroOMI { get; set; }
        /// <summary>
        /// The year is held as text, so no numeric range applies here.
        /// </summary>
        public string AnioEmbarcacion { get; set; }
        public string NombreEmbarc { get; set; }
        public string NacionalidadEmbarc { get; set; }
        public double UnidadesDeArqBruto { get; set; }
        public string TipoCarga { get; set; }
        public string NumCertITC { get; set; }
        /// <summary>
        /// Eslora, Manga and Calado are doubles that read 0 when unset, and no unit is recorded
        /// with them.
        /// </summary>
        public double Eslora { get; set; }
        public double Manga { get; set; }
        public double Calado { get; set; }
        public string LineaNaviera { get; set; }
        public string NombreAgenteNaviero { get; set; }
        public string NumAutorizacionNaviero { get; set; }
        public string NumViaje { get; set; }
        public string NumConocEmbarc { get; set; }
        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID { get => ConvertToLower.UUID(uuid); set => uuid = ConvertToLower.UUID(value); }
        public string IdGuidCartaPorteMercancias { get; set; }
        public string Procedencia { get; set; }
    }
}
