/*
 * Connects callers to stored OperacionesConDerivado records. Inserts and deletes pass straight to
 * a single repository, and read results are mapped to OperacionesConDerivadosModel through
 * extension methods. The repository is fixed in the constructor, either supplied by the caller or
 * built from a validated connection, and the other methods share it. Reads by id, all at once, by
 * procedencia, or by procedencia with search parameters go to the repository. The UUID plus
 * procedencia search that works is getListWhereFirstOrDefault, which runs in memory over models
 * already loaded.
 */
using AccesoDatos.src.Contratos.Retencion;
using AccesoDatos.src.Repositorios.Retencion;
using Common.src.Entidades.Retenciones;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Common.src.Model.Retencion;
using Common.src.Utilerias;
using Negocio.src.Contratos.Retencion;
using Negocio.src.Mapping.Retencion;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.Retencion
{
    public class OperacionesConDerivadosService : IOperacionesConDerivadosService
    {
        /// <summary>
        /// Readonly and assigned once. Every repository-backed method in this class reads it.
        /// </summary>
        private readonly IOperacionesConDerivadosRepository _operacionesConDerivadosRepository;

        /// <summary>
        /// The repository parameter is used whenever it is non-null. Only without it is connection
        /// checked by ConexionDbUtils.validarConexion and an OperacionesConDerivadosRepository
        /// created with configuracion.
        /// </summary>
        public OperacionesConDerivadosService(IDbConnection connection, Configuracion configuracion, IOperacionesConDerivadosRepository repository = null)
        {
            _operacionesConDerivadosRepository = repository != null ? repository : new OperacionesConDerivadosRepository(ConexionDbUtils.validarConexion(connection), configuracion);
        }

        /// <summary>
        /// Null input short-circuits to 0 without touching the repository. Otherwise the
        /// repository's insert id is returned.
        /// </summary>
        public int add(OperacionesConDerivado value)
        {
            int id = 0;
            if (value != null)
            {
                id = _operacionesConDerivadosRepository.add(value);
            }

            return id;
        }

        /// <summary>
        /// Same null rule as add: the returned task carries 0 and no await on the repository
        /// happens.
        /// </summary>
        public async Task<int> addAsync(OperacionesConDerivado value)
        {
            int id = 0;
            if (value != null)
            {
                id = await _operacionesConDerivadosRepository.addAsync(value);
            }

            return id;
        }

        /// <summary>
        /// Both keys go to the repository, so only rows matching uuid and procedencia together are
        /// targeted.
        /// </summary>
        public bool delete(string uuid, string procedencia)
        {
            return _operacionesConDerivadosRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        /// <summary>
        /// Sends uuid alone; procedencia plays no part in this overload.
        /// </summary>
        public bool delete(string uuid)
        {
            return _operacionesConDerivadosRepository.delete(uuid);
        }

        public bool deleteAll()
        {
            return _operacionesConDerivadosRepository.deleteAll();
        }

        public bool deleteByProcedencia(string procedencia)
        {
            return _operacionesConDerivadosRepository.deleteWhereProcedencia(procedencia);
        }

        public OperacionesConDerivadosModel get(string id)
        {
            OperacionesConDerivado dividendo = _operacionesConDerivadosRepository.findOne(id);

            return dividendo.MapingEntitiesToModel();
        }

        public IEnumerable<OperacionesConDerivadosModel> getAll()
        {
            IEnumerable<OperacionesConDerivado> dividendo = _operacionesConDerivadosRepository.findAll();

            return dividendo.MapingIEnumerableEntitiesToModel();
        }

        public IEnumerable<OperacionesConDerivadosModel> getAllProcedenciaCFDI(string procedencia)
        {
            IEnumerable<OperacionesConDerivado> dividendo = _operacionesConDerivadosRepository.findAllProcedencia(procedencia);

            return dividendo.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// The search parameters travel with a hard-coded "ASC" third argument that no caller can
        /// change.
        /// </summary>
        public IEnumerable<OperacionesConDerivadosModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            IEnumerable<OperacionesConDerivado> dividendo = _operacionesConDerivadosRepository.findAllProcedenciaFull(procedencia, ParametrosBusquedaSQL, "ASC");

            return dividendo.MapingIEnumerableEntitiesToModel();
        }

        public OperacionesConDerivadosModel getListByUUIDAndProcedenciaCFDI(string uuid, string procedencia)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Checks only the given operaciones, in memory. A model matches when its UUID equals uuid
        /// and its Procedencia equals TipoProcedencia, and the first match in enumeration order is
        /// returned. Example: if three models all share uuid X and procedencia P, the first is
        /// returned and the other two are not examined. The result is null for null operaciones or
        /// when nothing matches.
        /// </summary>
        public OperacionesConDerivadosModel getListWhereFirstOrDefault(IEnumerable<OperacionesConDerivadosModel> operaciones, string uuid, string TipoProcedencia)
        {
            OperacionesConDerivadosModel result = null;
            if (operaciones != null)
            {
                IEnumerable<OperacionesConDerivadosModel> listdividendosRet = operaciones.Where(periodoRet => periodoRet.UUID == uuid && TipoProcedencia == periodoRet.Procedencia);

                if (listdividendosRet != null)
                {
                    // Executes the deferred Where and returns once the first match appears, or
                    // null if none does.
                    result = listdividendosRet.FirstOrDefault();

                    listdividendosRet = Enumerable.Empty<OperacionesConDerivadosModel>();
                    listdividendosRet = null;
                }
            }

            return result;
        }

        public bool update(OperacionesConDerivadosModel value)
        {
            throw new System.NotImplementedException();
        }
    }
}
