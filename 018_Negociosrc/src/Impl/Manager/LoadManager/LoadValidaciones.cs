using Common.Loggin;
using Common.src.Utilerias.ExcelUtilerias.ErroresCFDI;

namespace Negocio.src.Impl.Manager.LoadManager
{
    /// <summary>
    /// Holds no state or behavior, and its constructor does nothing.
    /// </summary>
    public class LoadValidaciones
    {
        

        public LoadValidaciones() { }
    }
}
