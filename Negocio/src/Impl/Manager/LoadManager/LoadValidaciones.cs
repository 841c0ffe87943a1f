/*
 * Empty class with a parameterless constructor, holding no state or behaviour.
 */
using Common.Loggin;

namespace Negocio.src.Impl.Manager.LoadManager
{
    public class LoadValidaciones
    {
        

        public LoadValidaciones() { }
    }
}
