/*
 * Data holder for one Carta Porte location, with one public property per stored field and no
 * behavior, copied to and from the entity by property name.
 */
namespace Common.src.Model.Carta_Porte
{
    /// <summary>
    /// Model of the CartaPorteUbicacion entity: the same fields, as the mappers copy them by name.
    /// </summary>
    public class CartaPorteUbicacionModel
    {
        public string IdGuidCartaPorteUbicacion { get; set; }
        public string TipoUbicacion { get; set; }
        public string IDUbicacion { get; set; }
        public string NombreRemitenteDestinatario { get; set; }
        public string RFCRemitenteDestinatario { get; set; }
        public string NumRegIdTrib { get; set; }
        public string ResidenciaFiscal { get; set; }
        public string NumEstacion { get; set; }
        public string NombreEstacion { get; set; }
        public string NavegacionTrafico { get; set; }
        /// <summary>
        /// FechaHoraSalidaLlegada is text, not DateTime, and DistanciaRecorrida is the only numeric
        /// field here.
        /// </summary>
        public string FechaHoraSalidaLlegada { get; set; }
        public string TipoEstacion { get; set; }
        public double DistanciaRecorrida { get; set; }
        public string UUID { get; set; }
        public string IdGuidCartaPorte { get; set; }
        public string Procedencia { get; set; }
    }
}
