/*
 * Holds one Parte of a document line, keyed by UUID: quantity, unit, identifier, description, unit
 * value and product-service key.
 */
namespace Common.src.Model
{
    public class ParteModel
    {
        public string UUID { get; set; }
        public double Cantidad { get; set; }
        public string Unidad { get; set; }
        public string NoIdentificacion { get; set; }
        public string Descripcion { get; set; }
        public double ValorUnitario { get; set; }
        public string ClaveProductoServicio { get; set; }
    }
}
