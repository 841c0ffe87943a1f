/*
 * Pairs a package identifier with a ZIP URL string.
 */
namespace Common.src.Model
{
    public class FoliosZIP
    {
        public string URL_ZIP { get; set; }

        public string  IdPaquete { get; set; }
    }
}
