/*
 * Holds one recipient record of a foreign-trade complement as plain strings, tied to its parent
 * record through IdGuidComercioExterior.
 */
namespace Common.src.Model.Comercio_Exterior

{
    public class ComercioDestinatarioModel
    {
        public string IdGuidComercioDestinatario { get; set; }
        public string UUID { get; set; }
        public string NumeroRegIdTrib { get; set; }
        public string Nombre { get; set; }
        public string IdGuidComercioExterior { get; set; }
        public string Procedencia { get; set; }
    }
}
