/*
 * Exposes ArrendamientoEnFideicomiso retention records to the business layer by passing each call
 * to a repository. Writes and deletes go straight through, and reads come back as entities that
 * are turned into ArrendamientoEnFideicomisoModel objects by the mapping extensions. The
 * constructor either takes an injected repository or builds the default one, so the repository is
 * in place before any method runs. Updating is not available, so records can only be added or
 * deleted here.
 */
using AccesoDatos.src.Contratos.Retencion;
using AccesoDatos.src.Repositorios.Retencion;
using Common.src.Entidades.Retenciones;
using Common.src.Model.Configuraciones;
using Common.src.Model.Retencion;
using Common.src.Utilerias;
using Negocio.src.Contratos.CRUD.Find;
using Negocio.src.Contratos.Retencion;
using Negocio.src.Mapping.Retencion;
using Polly.Retry;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.Retencion
{
    public class ArrendamientoEnFideicomisoService : IArrendamientoEnFideicomisoService
    {
        /// <summary>
        /// Every method except getListWhereFirstOrDefault and update delegates to this repository.
        /// </summary>
        private readonly IArrendamientoEnFideicomisoRepository _arrendamientoEnFideicomisoRepository;

        public ArrendamientoEnFideicomisoService(IDbConnection connection, Configuracion configuracion,
            IArrendamientoEnFideicomisoRepository arrendamientoEnFideicomisoRepository = null)
        {
            // An injected repository is used as given, and validarConexion is then never called.
            // Otherwise the connection is passed through ConexionDbUtils.validarConexion before
            // the default repository is built with the configuration.
            _arrendamientoEnFideicomisoRepository = arrendamientoEnFideicomisoRepository ?? new ArrendamientoEnFideicomisoRepository(ConexionDbUtils.validarConexion(connection), configuracion);
        }

        public int add(ArrendamientoEnFideicomiso value)
        {
            int id = 0;
            // A null value never reaches the repository, and 0 is returned in its place.
            if (value != null)
            {
                id = _arrendamientoEnFideicomisoRepository.add(value);
            }
            return id;
        }

        public async Task<int> addAsync(ArrendamientoEnFideicomiso value)
        {
            int id = 0;
            // Has the same null rule as add: the awaited result is 0 and no repository call is
            // made.
            if (value != null)
            {
                id = await _arrendamientoEnFideicomisoRepository.addAsync(value);
            }
            return id;
        }

        public bool delete(string uuid, string procedencia)
        {
            // Removes only the rows matching both uuid and procedencia, while the one-argument
            // overload below matches on uuid alone.
            return _arrendamientoEnFideicomisoRepository.deleteWhereUUIDAndProcedencia(uuid,procedencia);
        }

        public bool delete(string uuid)
        {
            return _arrendamientoEnFideicomisoRepository.delete(uuid);
        }

        public bool deleteAll()
        {
            return _arrendamientoEnFideicomisoRepository.deleteAll();
        }

        public bool deleteByProcedencia(string procedencia)
        {
            return _arrendamientoEnFideicomisoRepository.deleteWhereProcedencia(procedencia);
        }

        public ArrendamientoEnFideicomisoModel get(string id)
        {

            ArrendamientoEnFideicomiso arrienda = _arrendamientoEnFideicomisoRepository.findOne(id);
            // The mapping extension is called on whatever findOne returns, so what a caller gets
            // for an unknown id depends on that extension.
            return arrienda.MapingEntitiesToModel();
        }

        public IEnumerable<ArrendamientoEnFideicomisoModel> getAll()
        {
            IEnumerable<ArrendamientoEnFideicomiso> arrendamientoEnFideicomisos = _arrendamientoEnFideicomisoRepository.findAll();
            return arrendamientoEnFideicomisos.MapingIEnumerableEntitiesToModel();
        }

        public IEnumerable<ArrendamientoEnFideicomisoModel> getAllProcedenciaCFDI(string procedencia)
        {
            IEnumerable<ArrendamientoEnFideicomiso> arrendamientoEnFideicomisos = _arrendamientoEnFideicomisoRepository.findAllProcedencia(procedencia);
            return arrendamientoEnFideicomisos.MapingIEnumerableEntitiesToModel();
        }

        public IEnumerable<ArrendamientoEnFideicomisoModel> getAllProcedenciaCFDIFull(string procedencia, Common.src.Model.Parametros.ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            // The search parameters are forwarded unchanged, and the sort direction is always
            // "ASC".
            IEnumerable<ArrendamientoEnFideicomiso> arrendamientoEnFideicomisos  = _arrendamientoEnFideicomisoRepository.findAllProcedenciaFull(procedencia, ParametrosBusquedaSQL, "ASC");
            return arrendamientoEnFideicomisos.MapingIEnumerableEntitiesToModel();
        }

        public ArrendamientoEnFideicomisoModel getListByUUIDAndProcedenciaCFDI(string uuid, string procedencia)
        {
            var arrendamientoEnFideicomisos = _arrendamientoEnFideicomisoRepository.findAnByUUIDAndProcedencia(uuid,procedencia);
            return arrendamientoEnFideicomisos.MapingEntitiesToModel();
        }

        /// <summary>
        /// Searches a list the caller has already loaded in memory rather than the database. It
        /// returns the first model whose UUID and Procedencia both equal the arguments, or null
        /// when the list is null or nothing matches.
        /// </summary>
        public ArrendamientoEnFideicomisoModel getListWhereFirstOrDefault(IEnumerable<ArrendamientoEnFideicomisoModel> arrendamientoEnFideicomisos, string uuid, string TipoProcedencia)
        {

            ArrendamientoEnFideicomisoModel where = null;
            if (arrendamientoEnFideicomisos != null)
            {
                // Uses string == (ordinal and case-sensitive). For example, with uuid "ab", a
                // model with UUID "AB" is not selected.
                IEnumerable<ArrendamientoEnFideicomisoModel> list = arrendamientoEnFideicomisos.Where(periodoRet => periodoRet.UUID == uuid && TipoProcedencia == periodoRet.Procedencia);
                if (list != null)
                {
                    where = list.FirstOrDefault();
                }
            }
            return where;
        }

        public bool update(ArrendamientoEnFideicomisoModel value)
        {
            // Any call throws NotSupportedException, so callers must not route edits through this
            // method.
            throw new NotSupportedException();
        }
    }
}
