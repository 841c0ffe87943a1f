/*
 * Plain holder for a complemento: numeric id, key and description.
 */
namespace Common.src.Model
{
    public class ComplementoModel
    {
        public int IdComplemento { get; set; }
        public string Clave { get; set; }
        public string Descripcion { get; set; }
    }
}
