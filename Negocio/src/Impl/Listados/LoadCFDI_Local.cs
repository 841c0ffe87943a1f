/*
 * Declares a class exposing one parameterless load method with an empty body.
 */
namespace Negocio.src.Impl.Listados
{
    public class LoadCFDI_Local
    {
        public void load()
        {
            
        }
    }
}
