/*
 * Passes Interes records between callers and one repository, turning entities into InteresModel
 * objects with the mapping extension methods. The constructor fixes that repository once, and
 * every later data call goes through it. Deletes can be scoped by uuid, by procedencia, by both,
 * or done all at once. getListWhereFirstOrDefault searches models already in memory instead of
 * querying again.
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
    public class InteresService : IInteresService
    {
        /// <summary>
        /// Assigned once in the constructor. Each query and delete below depends on it.
        /// </summary>
        private readonly IInteresRepository _interesRepository;

        /// <summary>
        /// An injected repository takes priority. Otherwise the connection is checked by
        /// ConexionDbUtils.validarConexion and an InteresRepository is created from it and
        /// configuracion.
        /// </summary>
        public InteresService(IDbConnection connection, Configuracion configuracion, IInteresRepository interesRepository = null)
        {
            _interesRepository = interesRepository != null ? interesRepository : new InteresRepository(
                                                                        ConexionDbUtils.validarConexion(connection),
                                                                        configuracion);
        }

        /// <summary>
        /// A null value yields 0 and skips the repository. Otherwise the repository's returned id
        /// is passed back unchanged.
        /// </summary>
        public int add(Interes value)
        {
            int id = 0;

            if (value != null)
            {
                id = _interesRepository.add(value);
            }

            return id;
        }

        /// <summary>
        /// Async form of add with the same null rule: the task completes with 0 and no repository
        /// call.
        /// </summary>
        public async Task<int> addAsync(Interes value)
        {
            int id = 0;

            if (value != null)
            {
                id = await _interesRepository.addAsync(value);
            }

            return id;
        }

        /// <summary>
        /// Narrowest delete: both uuid and procedencia go to the repository together.
        /// </summary>
        public bool delete(string uuid, string procedencia)
        {
            return _interesRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        public bool delete(string uuid)
        {
            return _interesRepository.delete(uuid);
        }

        public bool deleteAll()
        {
            return _interesRepository.deleteAll();
        }

        /// <summary>
        /// Only procedencia is sent, so matching ignores uuid entirely.
        /// </summary>
        public bool deleteByProcedencia(string procedencia)
        {
            return _interesRepository.deleteWhereProcedencia(procedencia);
        }

        public InteresModel get(string id)
        {
            Interes dividendo = _interesRepository.findOne(id);

            return dividendo.MapingEntitiesToModel();
        }

        public IEnumerable<InteresModel> getAll()
        {
            IEnumerable<Interes> dividendo = _interesRepository.findAll();

            return dividendo.MapingIEnumerableEntitiesToModel();
        }

        public IEnumerable<InteresModel> getAllProcedenciaCFDI(string procedencia)
        {
            IEnumerable<Interes> dividendo = _interesRepository.findAllProcedencia(procedencia);

            return dividendo.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// The repository receives the search parameters together with a constant "ASC" argument
        /// that callers cannot override.
        /// </summary>
        public IEnumerable<InteresModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            IEnumerable<Interes> dividendo = _interesRepository.findAllProcedenciaFull(procedencia, ParametrosBusquedaSQL, "ASC");

            return dividendo.MapingIEnumerableEntitiesToModel();
        }

        public InteresModel getListByUUIDAndProcedenciaCFDI(string uuid, string procedencia)
        {
            Interes dividendo = _interesRepository.findAnByUUIDAndProcedencia(uuid, procedencia);

            return dividendo.MapingEntitiesToModel();
        }

        /// <summary>
        /// Filters intereses in memory on two conditions, UUID equal to uuid and Procedencia equal
        /// to TipoProcedencia, and returns the first match in enumeration order. For example, with
        /// two matching models the one enumerated first wins. A null input or no match returns
        /// null.
        /// </summary>
        public InteresModel getListWhereFirstOrDefault(IEnumerable<InteresModel> intereses, string uuid, string TipoProcedencia)
        {
            InteresModel result = null;
            if (intereses != null)
            {
                IEnumerable<InteresModel> listdividendosRet = intereses.Where(periodoRet => periodoRet.UUID == uuid && TipoProcedencia == periodoRet.Procedencia);

                if (listdividendosRet != null)
                {
                    // Where is deferred, so FirstOrDefault is what runs the filter, and it ends at
                    // the first match.
                    result = listdividendosRet.FirstOrDefault();

                    listdividendosRet = Enumerable.Empty<InteresModel>();
                    listdividendosRet = null;
                }
            }

            return result;
        }

        public bool update(InteresModel value)
        {
            throw new System.NotImplementedException();
        }
    }
}
