using Common.src.Entidades;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Negocio.src.Contratos;
using System.Data;

namespace Negocio.src.Servicio
{
    /// <summary>
    /// Holds only the customs information repository; it exposes no operations of its own.
    /// </summary>
    public class InformacionAduaneraService : IMasterService_CFDI<InformacionAduanera, InformacionAduaneraModel>
    {
        private AccesoDatos.Contratos.IInformacionAduaneraRepository _InformacionAduaneraRepository;

        public InformacionAduaneraService(IDbConnection connection, Configuracion configuracion, AccesoDatos.Contratos.IInformacionAduaneraRepository InformacionAduaneraRespository = null)
        {
            // The connection is validated only when no repository is injected.
            this._InformacionAduaneraRepository = InformacionAduaneraRespository == null ? new AccesoDatos.Repositorios.InformacionAduaneraRepository(ConexionDbUtils.validarConexion(connection), configuracion) : InformacionAduaneraRespository;
        }
    }
}
