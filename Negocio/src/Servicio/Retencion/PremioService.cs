/*
 * Business layer for Premio records: inserts and deletes take entities or keys, and reads return
 * PremioModel objects mapped through the static PremiosExtension class. All persistence goes
 * through one repository held in a readonly field, chosen in the constructor and never replaced.
 * Results from the repository pass back without extra checks, except that a null entity on insert
 * short-circuits to 0. getListWhereFirstOrDefault searches a list the caller already holds and
 * does no database access.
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
    public class PremioService : IPremioService
    {
        /// <summary>
        /// Assigned once in the constructor; every method below reads it and none reassigns it.
        /// </summary>
        private readonly IPremioRepository _premioRepository;
        public PremioService(IDbConnection connection, Configuracion configuracion, IPremioRepository premioRepository = null)
        {
            // Only when premioRepository is null is the connection validated and a
            // PremioRepository created; a supplied repository is used as is.
            _premioRepository = premioRepository ?? new PremioRepository(ConexionDbUtils.validarConexion(connection), configuracion);
        }
        public int add(Premio value)
        {
            // Stays 0 when value is null, because the repository is then never called.
            int id = 0;
            if (value != null)
            {
                id = _premioRepository.add(value);
            }
            return id;
        }
        public async Task<int> addAsync(Premio value)
        {
            int id = 0;
            if (value != null)
            {
                id = await _premioRepository.addAsync(value);
            }
            return id;
        }
        public bool delete(string uuid, string procedencia)
        {
            // Deletes only rows matching both keys; delete(uuid) below ignores procedencia.
            return _premioRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }
        public bool delete(string uuid)
        {
            return _premioRepository.delete(uuid);
        }
        public bool deleteAll()
        {
            return _premioRepository.deleteAll();
        }
        public bool deleteByProcedencia(string procedencia)
        {
            return _premioRepository.deleteWhereProcedencia(procedencia);
        }
        public PremioModel get(string id)
        {
            Premio premioEntity = _premioRepository.findOne(id);
            return PremiosExtension.MapingEntitiesToModel(premioEntity);
        }

        public IEnumerable<PremioModel> getAll()
        {
            IEnumerable<Premio> premiosEntitys = _premioRepository.findAll();
            return PremiosExtension.MapingIEnumerableEntitiesToModel(premiosEntitys);
        }

        public IEnumerable<PremioModel> getAllProcedenciaCFDI(string procedencia)
        {
            IEnumerable<Premio> premiosEntities = _premioRepository.findAllProcedencia(procedencia);
            return PremiosExtension.MapingIEnumerableEntitiesToModel(premiosEntities);
        }

        public IEnumerable<PremioModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            // Sort argument is hard-wired to "ASC" here; only procedencia and the search
            // parameters come from the caller.
            IEnumerable<Premio> premiosEntities = _premioRepository.findAllProcedenciaFull(procedencia, ParametrosBusquedaSQL, "ASC");
            return PremiosExtension.MapingIEnumerableEntitiesToModel(premiosEntities);
        }

        public PremioModel getListByUUIDAndProcedenciaCFDI(string uuid, string procedencia)
        {
            Premio premioEntities = _premioRepository.findAnByUUIDAndProcedencia(uuid, procedencia);
            return PremiosExtension.MapingEntitiesToModel(premioEntities);
        }

        public PremioModel getListWhereFirstOrDefault(IEnumerable<PremioModel> premios, string uuid, string TipoProcedencia)
        {
            PremioModel premioRetModel = null;
            if (premios != null)
            {
                // Both conditions must hold, with ordinal, case-sensitive string equality.
                // Example: for records (UUID "A", Procedencia "E") and (UUID "A", Procedencia
                // "R"), asking for "A" and "R" returns the second one; a null list or no match
                // returns null.
                IEnumerable<PremioModel> periodoModels = premios.Where(periodoRet => periodoRet.UUID == uuid && TipoProcedencia == periodoRet.Procedencia);

                if (periodoModels != null)
                {
                    premioRetModel = periodoModels.FirstOrDefault();
                    periodoModels = Enumerable.Empty<PremioModel>();
                    periodoModels = null;
                }
            }
            return premioRetModel;
        }

        /// <summary>
        /// The repository has no update, as for the other retention complements.
        /// </summary>
        public bool update(PremioModel value)
        {
            throw new System.NotSupportedException();
        }
    }
}
