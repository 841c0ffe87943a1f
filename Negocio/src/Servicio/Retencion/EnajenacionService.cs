/*
 * Gives callers Enajenacion records as EnajenacionModel objects. Reads, inserts and deletes are
 * passed to one repository, and entities it returns are converted with the mapping extensions from
 * Negocio.src.Mapping.Retencion. The constructor picks that repository once and the other methods
 * share it through a readonly field. A record matching a UUID and a procedencia can be fetched
 * from the repository with getListByUUIDAndProcedenciaCFDI, or picked in memory from models
 * already loaded with getListWhereFirstOrDefault.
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
    public class EnajenacionService : IEnajenacionService
    {
        /// <summary>
        /// Set only in the constructor and never replaced, so every repository call made by this
        /// instance goes to the same object.
        /// </summary>
        private readonly IEnajenacionRepositoy _enajenacionRepository;

        /// <summary>
        /// A non-null enajenacionRepository is used as given and connection is then ignored. Only
        /// when it is null is connection run through ConexionDbUtils.validarConexion, and the
        /// result is combined with configuracion to build a new EnajenacionRepositoy.
        /// </summary>
        public EnajenacionService(IDbConnection connection, Configuracion configuracion, IEnajenacionRepositoy enajenacionRepository = null)
        {
            _enajenacionRepository = enajenacionRepository != null ? enajenacionRepository : new EnajenacionRepositoy(
                                                                        ConexionDbUtils.validarConexion(connection),
                                                                        configuracion);
        }

        /// <summary>
        /// Returns the id reported by the repository, or 0 for a null value; in that case the
        /// repository is not called at all.
        /// </summary>
        public int add(Enajenacion value)
        {
            int id = 0;

            if (value != null)
            {
                id = _enajenacionRepository.add(value);
            }

            return id;
        }

        /// <summary>
        /// Same rule as add: a null value completes with 0 without awaiting the repository.
        /// </summary>
        public async Task<int> addAsync(Enajenacion value)
        {
            int id = 0;

            if (value != null)
            {
                id = await _enajenacionRepository.addAsync(value);
            }

            return id;
        }

        /// <summary>
        /// Passes both keys, so the repository's deleteWhereUUIDAndProcedencia decides which rows
        /// match, whereas the one-argument overload passes only uuid.
        /// </summary>
        public bool delete(string uuid, string procedencia)
        {
            return _enajenacionRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        public bool delete(string uuid)
        {
            return _enajenacionRepository.delete(uuid);
        }

        public bool deleteAll()
        {
            return _enajenacionRepository.deleteAll();
        }

        public bool deleteByProcedencia(string procedencia)
        {
            return _enajenacionRepository.deleteWhereProcedencia(procedencia);
        }

        public EnajenacionModel get(string id)
        {
            Enajenacion dividendo = _enajenacionRepository.findOne(id);

            return dividendo.MapingEntitiesToModel();
        }

        public IEnumerable<EnajenacionModel> getAll()
        {
            IEnumerable<Enajenacion> dividendo = _enajenacionRepository.findAll();

            return dividendo.MapingIEnumerableEntitiesToModel();
        }

        public IEnumerable<EnajenacionModel> getAllProcedenciaCFDI(string procedencia)
        {
            IEnumerable<Enajenacion> dividendo = _enajenacionRepository.findAllProcedencia(procedencia);

            return dividendo.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// Besides the caller's search parameters, the repository always receives the fixed text
        /// "ASC", and this method offers no way to change it.
        /// </summary>
        public IEnumerable<EnajenacionModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            IEnumerable<Enajenacion> dividendo = _enajenacionRepository.findAllProcedenciaFull(procedencia, ParametrosBusquedaSQL, "ASC");

            return dividendo.MapingIEnumerableEntitiesToModel();
        }

        public EnajenacionModel getListByUUIDAndProcedenciaCFDI(string uuid, string procedencia)
        {
            Enajenacion dividendo = _enajenacionRepository.findAnByUUIDAndProcedencia(uuid, procedencia);

            return dividendo.MapingEntitiesToModel();
        }

        /// <summary>
        /// Works only on the models passed in and makes no repository call. A model matches when
        /// its UUID equals uuid and its Procedencia equals TipoProcedencia. Example: given A(X, P),
        /// B(X, Q) and C(X, P) with uuid X and TipoProcedencia P, A is returned. The result is null
        /// when enajenaciones is null or nothing matches.
        /// </summary>
        public EnajenacionModel getListWhereFirstOrDefault(IEnumerable<EnajenacionModel> enajenaciones, string uuid, string TipoProcedencia)
        {
            EnajenacionModel result = null;
            if (enajenaciones != null)
            {
                IEnumerable<EnajenacionModel> listdividendosRet = enajenaciones.Where(periodoRet => periodoRet.UUID == uuid && TipoProcedencia == periodoRet.Procedencia);

                if (listdividendosRet != null)
                {
                    // The deferred Where filter runs only here, and FirstOrDefault stops at the
                    // first match, so in the example C is never checked.
                    result = listdividendosRet.FirstOrDefault();

                    listdividendosRet = Enumerable.Empty<EnajenacionModel>();
                    listdividendosRet = null;
                }
            }

            return result;
        }

        public bool update(EnajenacionModel value)
        {
            throw new System.NotImplementedException();
        }
    }
}
