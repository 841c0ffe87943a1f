using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Negocio.src.Contratos;
using System.Data;

namespace Negocio.src.Servicio
{
    /// <summary>
    /// Service for the link between a part and its customs information; only inserts are exposed.
    /// </summary>
    public class ParteInformacionAduaneraService : IMasterService_CFDI<ParteInformacionAduanera, ParteInformacionAduaneraModel>
    {
        private AccesoDatos.Contratos.IParte_InformacionAduaneraRepository _Parte_InformacionAduaneraRepository;

        public ParteInformacionAduaneraService(IDbConnection connection, Configuracion configuracion, AccesoDatos.Contratos.IParte_InformacionAduaneraRepository Parte_InformacionAduaneraRespository = null)
        {
            // The connection is validated only when no repository is injected.
            this._Parte_InformacionAduaneraRepository = Parte_InformacionAduaneraRespository == null ? new AccesoDatos.Repositorios.Parte_InformacionAduaneraRepository(ConexionDbUtils.validarConexion(connection), configuracion) : Parte_InformacionAduaneraRespository;
        }

        public int add(ParteInformacionAduanera value)
        {
            // A null value is passed to the repository unchecked; the id comes from the
            // repository.
            return this._Parte_InformacionAduaneraRepository.add(value);
        }

    }
}
