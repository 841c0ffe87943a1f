/*
 * Holds one related UUID with its Procedencia, Descripcion, owning UUID and IdGuidRelacionados.
 */
namespace Common.src.Model
{
    public class CFDIRelacionadoModel
    {
        public string UUIDRelacionado { get; set; }
        public string Procedencia { get; set; }
        public string Descripcion { get; set; }
        public string UUID { get; set; }
        public string IdGuidRelacionados { get; set; }
    }
}
