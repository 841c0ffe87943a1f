/*
 * Declares an empty class with only a parameterless constructor and no other members.
 */
namespace VersionImpresaPDF.src.IO.PDF.Retenciones.V10
{
    public class PDFCompletoV10
    {
        public PDFCompletoV10()
        {
        }
    }
}
