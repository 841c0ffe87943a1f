using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Catalogos;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Common.Utilidades.Conexion.Base.ConexionFactory;
using Data.Integracion.Impl.DAL.CFDI;
using Negocio.src.Builder;
using Negocio.src.Impl.Catalogos.SAT;
using Negocio.src.Impl.CFDI;
using Negocio.src.Impl.CS;
using Negocio.src.Impl.Parser;
using Negocio.src.Servicio.CS;

namespace Negocio.src.Impl.Manager.Procesor
{
    /// <summary>
    /// Has no members; it only holds the imports of the CS processing path.
    /// </summary>
    class ProcesorCS
    {
        public ProcesorCS()
        {
        }
    }
}
