/*
 * Business layer for Periodo records: writes take Periodo entities, and reads return PeriodoModel
 * objects. Every database call goes to a single repository that the constructor fixes once, and
 * the class keeps no other state. Reads fetch entities from the repository and convert them
 * through the static PeriodoExtension mapping. Inserts and deletes return the repository's result
 * unchanged. Only getListWhereFirstOrDefault works on an in-memory list instead of the database.
 */
using AccesoDatos.src.Contratos.Retencion;
using AccesoDatos.src.Repositorios.Retencion;
using AutoMapper;
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades.Retenciones;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Common.src.Model.Retencion;
using Common.src.Utilerias;
using Negocio.src.Contratos;
using Negocio.src.Contratos.Retencion;
using Negocio.src.Mapping.Retencion;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.Retencion
{
    public class PeriodoService : IPeriodoService
    {
        /// <summary>
        /// Set only in the constructor and shared by every method; it is the single route to stored
        /// Periodo rows.
        /// </summary>
        private readonly IPeriodoRepository _periodoRepository;

        public PeriodoService(IDbConnection connection, Configuracion configuracion, IPeriodoRepository peridoRepository = null)
        {
            // The right side of ?? runs only when no repository is passed, so an injected
            // repository skips ConexionDbUtils.validarConexion and the connection and
            // configuracion arguments go unused.
            _periodoRepository = peridoRepository ?? new PeriodoRepository(ConexionDbUtils.validarConexion(connection), configuracion);
        }
        public int add(Periodo value)
        {
            // A null entity returns 0 without reaching the repository; any other entity returns
            // whatever id the repository produces.
            int id = 0;
            if (value != null)
            {
                id = _periodoRepository.add(value);
            }
            return id;
        }

        public async Task<int> addAsync(Periodo value)
        {
            int id = 0;
            if (value != null)
            {
                id = await _periodoRepository.addAsync(value);
            }
            return id;
        }

        /// <summary>
        /// This overload narrows the match to both uuid and procedencia, while the one-argument
        /// overload matches on uuid alone.
        /// </summary>
        public bool delete(string uuid, string procedencia)
        {
            return _periodoRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        public bool delete(string uuid)
        {
            return _periodoRepository.delete(uuid);
        }
        public bool deleteAll()
        {
            return _periodoRepository.deleteAll();
        }
        public bool deleteByProcedencia(string procedencia)
        {
            return _periodoRepository.deleteWhereProcedencia(procedencia);
        }
        public PeriodoModel get(string id)
        {
            Periodo periodoEntities = _periodoRepository.findOne(id);
            return PeriodoExtension.MapingEntitiesToModel(periodoEntities);
        }

        public IEnumerable<PeriodoModel> getAll()
        {
            IEnumerable<Periodo> periodos = _periodoRepository.findAll();
            return PeriodoExtension.MapingIEnumerableEntitiesToModel(periodos);
        }

        public IEnumerable<PeriodoModel> getAllProcedenciaCFDI(string procedencia)
        {
            IEnumerable<Periodo> periodos = _periodoRepository.findAllProcedencia(procedencia);
            return PeriodoExtension.MapingIEnumerableEntitiesToModel(periodos);
        }

        public IEnumerable<PeriodoModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            // The third argument is fixed to "ASC", so callers can supply search parameters but
            // not that value.
            IEnumerable<Periodo> periodos = _periodoRepository.findAllProcedenciaFull(procedencia, ParametrosBusquedaSQL, "ASC");
            return PeriodoExtension.MapingIEnumerableEntitiesToModel(periodos);
        }

        public PeriodoModel getListByUUIDAndProcedenciaCFDI(string uuid, string procedencia)
        {
            Periodo periodoEntities =  _periodoRepository.findAnByUUIDAndProcedencia(uuid, procedencia);
            return PeriodoExtension.MapingEntitiesToModel(periodoEntities);
        }

        public PeriodoModel getListWhereFirstOrDefault(IEnumerable<PeriodoModel> periodos, string uuid, string TipoProcedencia)
        {
            PeriodoModel periodoRetModel = null;
            if (periodos != null)
            {
                // String == compares ordinally and is case-sensitive, and a null uuid matches only
                // records whose UUID is null. Example: uuid "A1" with TipoProcedencia "X" returns
                // the first element with UUID "A1" and Procedencia "X", or null if none matches; a
                // null list also yields null.
                IEnumerable<PeriodoModel> periodoModels = periodos.Where(periodoRet => periodoRet.UUID == uuid && TipoProcedencia == periodoRet.Procedencia);

                if(periodoModels != null)
                {
                    periodoRetModel = periodoModels.FirstOrDefault();
                    periodoModels = Enumerable.Empty<PeriodoModel>();
                    periodoModels = null;
                }
            }
            return periodoRetModel;
        }

        /// <summary>
        /// The repository has no update, as for the other retention complements.
        /// </summary>
        public bool update(PeriodoModel value)
        {
            throw new System.NotSupportedException();
        }
    }
}
