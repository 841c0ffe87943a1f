using Common.src.Entidades;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Negocio.src.Contratos;
using System.Data;

namespace Negocio.src.Servicio
{
    /// <summary>
    /// Part service; only inserts are exposed.
    /// </summary>
    public class ParteService : IMasterService_CFDI<Parte, ParteModel>
    {
        private AccesoDatos.Contratos.IParteRepository _ParteRepository;

        public ParteService(IDbConnection connection, Configuracion configuracion, AccesoDatos.Contratos.IParteRepository ParteRespository = null)
        {
            // The connection is validated only when no repository is injected.
            this._ParteRepository = ParteRespository == null ? new AccesoDatos.Repositorios.ParteRepository(ConexionDbUtils.validarConexion(connection), configuracion) : ParteRespository;
        }

        public int add(Parte value)
        {
            // A null value is passed to the repository unchecked.
            return this._ParteRepository.add(value);
        }
    }
}
