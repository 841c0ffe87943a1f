/*
 * Passes CuentaPredial add and delete calls to a repository and returns its results unchanged,
 * with no checks of its own. The repository is the one injected through the constructor, or else a
 * default one built from the validated connection and the configuration.
 */
using AccesoDatos.Contratos;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Entidades;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Negocio.src.Contratos;
using System.Data;
using System.Threading.Tasks;


namespace Negocio.src.Servicio
{
    public class CuentaPredialService : ICuentaPredialService
    {
        private ICuentaPredialRepository _CuentaPredialRepository;

        public CuentaPredialService(IDbConnection connection, Configuracion configuracion, ICuentaPredialRepository CuentaPredialRespository = null)
        {
            // The connection is only run through ConexionDbUtils.validarConexion when the default
            // repository is built; if a repository is injected, the connection and configuration
            // are ignored.
            this._CuentaPredialRepository = CuentaPredialRespository == null ? new AccesoDatos.Repositorios.CuentaPredialRepository(ConexionDbUtils.validarConexion(connection), configuracion) : CuentaPredialRespository;
        }

        /// <summary>
        /// The id is whatever the repository's add returns; a null value is not checked here and
        /// goes straight to the repository.
        /// </summary>
        public int agregar(CuentaPredial value)
        {
            int id = 0;

            id = this._CuentaPredialRepository.add(value);

            return id;
        }

        public bool eliminar(string Value)
        {
            return this._CuentaPredialRepository.delete(Value);
        }

        public bool delete(string uuid, string procedencia)
        {
            return this._CuentaPredialRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        public bool deleteByProcedencia(string procedencia)
        {
            return this._CuentaPredialRepository.deleteWhereProcedencia(procedencia);
        }

        public bool deleteAll()
        {
            return this._CuentaPredialRepository.deleteAll();
        }

        public async Task<int> addAsync(CuentaPredial value)
        {
            int id = 0;

            id = await this._CuentaPredialRepository.addAsync(value);

            return id;
        }
    }
}
