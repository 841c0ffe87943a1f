/*
 * Opens an XML file given by its path and returns nothing.
 */
namespace TalleVex.src.Utilerias
{
    public interface IProcessXML
    {
        void open(string pathXML);
    }
}
