/*
 * Business layer for TotalesRetencionImpuestoRetenido records: writes take entities, and reads
 * return TotalesRetencionImpuestoRetenidoModel objects. A single repository, supplied or built in
 * the constructor, handles all storage, and the class holds no other state. Read methods fetch
 * from the repository and convert the result through the static
 * TotalesRetencionImpuestoRetenidoExtension mapping. Inserts guard against a null entity, and
 * deletes hand back the repository's boolean directly. One method searches an in-memory list
 * instead of the database, and update always throws.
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
    public class TotalesRetencionImpuestoRetenidoService : ITotalesRetencionImpuestoRetenidoService
    {
        /// <summary>
        /// The only field; written once in the constructor and read by every data-access method.
        /// </summary>
        private readonly ITotalesRetencionImpuestoRetenidoRepository _totalesRetenidoRepository;
        public TotalesRetencionImpuestoRetenidoService(IDbConnection connection, Configuracion configuracion, ITotalesRetencionImpuestoRetenidoRepository totalRepository = null)
        {
            // An injected repository wins and the connection is then never validated; without one,
            // the connection is checked before a TotalesRetencionImpuestoRetenidoRepository is
            // built over it with configuracion.
            _totalesRetenidoRepository = totalRepository ?? new TotalesRetencionImpuestoRetenidoRepository(ConexionDbUtils.validarConexion(connection), configuracion);
        }
        public int add(TotalesRetencionImpuestoRetenido value)
        {
            // 0 is returned for a null entity because the repository call is skipped; any other
            // result comes straight from the repository.
            int id = 0;
            if (value != null)
            {
                id = _totalesRetenidoRepository.add(value);
            }
            return id;
        }

        public async Task<int> addAsync(TotalesRetencionImpuestoRetenido value)
        {
            int id = 0;
            if (value != null)
            {
                id = await _totalesRetenidoRepository.addAsync(value);
            }
            return id;
        }

        /// <summary>
        /// Matches on uuid and procedencia together; the overload below deletes by uuid regardless
        /// of procedencia.
        /// </summary>
        public bool delete(string uuid, string procedencia)
        {
            return _totalesRetenidoRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        public bool delete(string uuid)
        {
            return _totalesRetenidoRepository.delete(uuid);
        }
        public bool deleteAll()
        {
            return _totalesRetenidoRepository.deleteAll();
        }
        public bool deleteByProcedencia(string procedencia)
        {
            // Deletes every row with the given procedencia, whatever its uuid.
            return _totalesRetenidoRepository.deleteWhereProcedencia(procedencia);
        }
        public TotalesRetencionImpuestoRetenidoModel get(string id)
        {
            TotalesRetencionImpuestoRetenido totalesEntities = _totalesRetenidoRepository.findOne(id);
            return TotalesRetencionImpuestoRetenidoExtension.MapingEntitiesToModel(totalesEntities);
        }

        public IEnumerable<TotalesRetencionImpuestoRetenidoModel> getAll()
        {
            IEnumerable<TotalesRetencionImpuestoRetenido> TotalesEntities = _totalesRetenidoRepository.findAll();
            return TotalesRetencionImpuestoRetenidoExtension.MapingIEnumerableEntitiesToModel(TotalesEntities);
        }

        public IEnumerable<TotalesRetencionImpuestoRetenidoModel> getAllProcedenciaCFDI(string procedencia)
        {
            IEnumerable<TotalesRetencionImpuestoRetenido> TotalesEntities = _totalesRetenidoRepository.findAllProcedencia(procedencia);
            return TotalesRetencionImpuestoRetenidoExtension.MapingIEnumerableEntitiesToModel(TotalesEntities);
        }

        public IEnumerable<TotalesRetencionImpuestoRetenidoModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            // Always requests "ASC" from the repository; the caller's parameters cannot override
            // it.
            IEnumerable<TotalesRetencionImpuestoRetenido> TotalesEntities = _totalesRetenidoRepository.findAllProcedenciaFull(procedencia, ParametrosBusquedaSQL, "ASC");
            return TotalesRetencionImpuestoRetenidoExtension.MapingIEnumerableEntitiesToModel(TotalesEntities);
        }

        public TotalesRetencionImpuestoRetenidoModel getListByUUIDAndProcedenciaCFDI(string uuid, string procedencia)
        {
            TotalesRetencionImpuestoRetenido TotalesEntities = _totalesRetenidoRepository.findAnByUUIDAndProcedencia(uuid, procedencia);
            return TotalesRetencionImpuestoRetenidoExtension.MapingEntitiesToModel(TotalesEntities);
        }

        public TotalesRetencionImpuestoRetenidoModel getListWhereFirstOrDefault(IEnumerable<TotalesRetencionImpuestoRetenidoModel> totalesRetencionImpuestos, string uuid, string TipoProcedencia)
        {
            TotalesRetencionImpuestoRetenidoModel totalesRetModel = null;
            if (totalesRetencionImpuestos != null)
            {
                // Ordinal, case-sensitive equality on both fields. Example: searching uuid "a1"
                // does not match a record whose UUID is "A1"; with no match, or a null list, the
                // method returns null.
                IEnumerable<TotalesRetencionImpuestoRetenidoModel> periodoModels = totalesRetencionImpuestos.Where(periodoRet => periodoRet.UUID == uuid && TipoProcedencia == periodoRet.Procedencia);

                if (periodoModels != null)
                {
                    totalesRetModel = periodoModels.FirstOrDefault();
                    periodoModels = Enumerable.Empty<TotalesRetencionImpuestoRetenidoModel>();
                    periodoModels = null;
                }
            }
            return totalesRetModel;
        }

        /// <summary>
        /// The repository has no update, as for the other retention complements.
        /// </summary>
        public bool update(TotalesRetencionImpuestoRetenidoModel value)
        {
            throw new System.NotSupportedException();
        }
    }
}
