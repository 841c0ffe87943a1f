/*
 * Business layer for ServiciosPlataformasTecnologica records: inserts take the entity type, and
 * reads return ServiciosPlataformasTecnologicaModel objects. All persistence goes through one
 * repository fixed by the constructor. Each read fetches entities by id, by procedencia, by uuid
 * plus procedencia, or all of them, then maps them through the static
 * ServiciosPlataformasTecnologicasExtension class. Delete variants differ only in which keys
 * restrict the rows and return the repository's boolean unchanged. getListWhereFirstOrDefault
 * filters an in-memory list by uuid and procedencia, and update is not available.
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
    /// <summary>
    /// Same contract and member layout as the other retention services; only the entity, model,
    /// repository and mapping types differ.
    /// </summary>
    public class ServiciosPlataformasTecnologicasService : IServiciosPlataformasTecnologicasService
    {
        /// <summary>
        /// Readonly and set once per instance, so every call on an instance uses the same
        /// repository and therefore the same connection.
        /// </summary>
        private readonly IServiciosPlataformasTecnologicasRepository _serviciosPlataformasTecnologicasRepository;
        public ServiciosPlataformasTecnologicasService(IDbConnection connection, Configuracion configuracion, IServiciosPlataformasTecnologicasRepository serviciosPlataformasTecnologicasRepository = null)
        {
            // The ?? short-circuits, so ConexionDbUtils.validarConexion runs only when no
            // repository is injected; tests that pass a repository can give a null connection
            // without it being checked.
            _serviciosPlataformasTecnologicasRepository = serviciosPlataformasTecnologicasRepository ?? new ServiciosPlataformasTecnologicasRepository(ConexionDbUtils.validarConexion(connection), configuracion);
        }
        public int add(ServiciosPlataformasTecnologica value)
        {
            // Null input returns 0 and skips the repository entirely; otherwise the repository's
            // returned id is passed through.
            int id = 0;
            if (value != null)
            {
                id = _serviciosPlataformasTecnologicasRepository.add(value);
            }
            return id;
        }
        public async Task<int> addAsync(ServiciosPlataformasTecnologica value)
        {
            // Same null rule as add, but the repository call is awaited, so the id is known only
            // when the returned task completes.
            int id = 0;
            if (value != null)
            {
                id = await _serviciosPlataformasTecnologicasRepository.addAsync(value);
            }
            return id;
        }
        public bool delete(string uuid, string procedencia)
        {
            // Narrowest delete: both uuid and procedencia must match, unlike delete(uuid) and
            // deleteByProcedencia, which each use one key.
            return _serviciosPlataformasTecnologicasRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }
        public bool delete(string uuid)
        {
            return _serviciosPlataformasTecnologicasRepository.delete(uuid);
        }
        public bool deleteAll()
        {
            // Removes every row through the repository with no filter; the boolean is the
            // repository's own result.
            return _serviciosPlataformasTecnologicasRepository.deleteAll();
        }
        public bool deleteByProcedencia(string procedencia)
        {
            return _serviciosPlataformasTecnologicasRepository.deleteWhereProcedencia(procedencia);
        }
        public ServiciosPlataformasTecnologicaModel get(string id)
        {
            ServiciosPlataformasTecnologica serviciosPlataformasTecnologicasEntity = _serviciosPlataformasTecnologicasRepository.findOne(id);
            return ServiciosPlataformasTecnologicasExtension.MapingEntitiesToModel(serviciosPlataformasTecnologicasEntity);
        }

        public IEnumerable<ServiciosPlataformasTecnologicaModel> getAll()
        {
            IEnumerable<ServiciosPlataformasTecnologica> serviciosPlataformasTecnologicasEntities = _serviciosPlataformasTecnologicasRepository.findAll();
            return ServiciosPlataformasTecnologicasExtension.MapingIEnumerableEntitiesToModel(serviciosPlataformasTecnologicasEntities);
        }

        public IEnumerable<ServiciosPlataformasTecnologicaModel> getAllProcedenciaCFDI(string procedencia)
        {
            IEnumerable<ServiciosPlataformasTecnologica> serviciosPlataformasTecnologicasEntity = _serviciosPlataformasTecnologicasRepository.findAllProcedencia(procedencia);
            return ServiciosPlataformasTecnologicasExtension.MapingIEnumerableEntitiesToModel(serviciosPlataformasTecnologicasEntity);
        }

        public IEnumerable<ServiciosPlataformasTecnologicaModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            // The order argument is always the literal "ASC"; callers control only procedencia and
            // the ParametrosBusquedaSQL values.
            IEnumerable<ServiciosPlataformasTecnologica> serviciosPlataformasTecnologicasEntity = _serviciosPlataformasTecnologicasRepository.findAllProcedenciaFull(procedencia, ParametrosBusquedaSQL, "ASC");
            return ServiciosPlataformasTecnologicasExtension.MapingIEnumerableEntitiesToModel(serviciosPlataformasTecnologicasEntity);
        }

        public ServiciosPlataformasTecnologicaModel getListByUUIDAndProcedenciaCFDI(string uuid, string procedencia)
        {
            ServiciosPlataformasTecnologica serviciosPlataformasTecnologicasEntity = _serviciosPlataformasTecnologicasRepository.findAnByUUIDAndProcedencia(uuid, procedencia);
            return ServiciosPlataformasTecnologicasExtension.MapingEntitiesToModel(serviciosPlataformasTecnologicasEntity);
        }

        public ServiciosPlataformasTecnologicaModel getListWhereFirstOrDefault(IEnumerable<ServiciosPlataformasTecnologicaModel> servicios, string uuid, string TipoProcedencia)
        {
            ServiciosPlataformasTecnologicaModel serviciosRetModel = null;
            if (servicios != null)
            {
                // Each element needs an exact, case-sensitive match on both UUID and Procedencia;
                // FirstOrDefault then keeps the first in list order. Example: if two entries share
                // UUID "U1" and Procedencia "P", the earlier one is returned.
                IEnumerable<ServiciosPlataformasTecnologicaModel> serviciosModels = servicios.Where(periodoRet => periodoRet.UUID == uuid && TipoProcedencia == periodoRet.Procedencia);

                if (serviciosModels != null)
                {
                    serviciosRetModel = serviciosModels.FirstOrDefault();
                    serviciosModels = Enumerable.Empty<ServiciosPlataformasTecnologicaModel>();
                    serviciosModels = null;
                }
            }
            return serviciosRetModel;
        }

        /// <summary>
        /// The repository has no update, as for the other retention complements.
        /// </summary>
        public bool update(ServiciosPlataformasTecnologicaModel value)
        {
            throw new System.NotSupportedException();
        }
    }
}
