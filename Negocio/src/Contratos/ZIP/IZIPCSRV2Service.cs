using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common.src.Enum;
using Common.src.IO.FileStream.ZIP;
using Common.src.Utilerias;

namespace Negocio.src.Contratos.ZIP
{
    /// <summary>
    /// Contract of ZIPCSRV2Service: the public operations its callers use through the interface.
    /// </summary>
    public interface IZIPCSRV2Service
    {
        void descomprimir(string pathZIP, string pathDestino);
        List<string> getAllDirFiles();
    }
}
