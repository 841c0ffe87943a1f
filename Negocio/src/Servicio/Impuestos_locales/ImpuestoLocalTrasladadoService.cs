/*
 * Wraps the repository for transferred local taxes in the same shape as the retained-tax service.
 * Inserts take entities, reads map entities to ImpuestoLocalTrasladadoModel, and updates map
 * models back to entities. Deletes forward to the repository by UUID, by procedencia, by both, or
 * for every row. A helper narrows an in-memory sequence to the rows of one header, UUID and
 * procedencia.
 */
using AccesoDatos.src.Contratos.Impuestos_locales;
using AccesoDatos.src.Repositorios.Impuestos_locales;
using AutoMapper;
using Common.src.Entidades.ImpuestosLocales;
using Common.src.Model.Configuraciones;
using Common.src.Model.Impuestos_locales;
using Common.src.Model.Parametros;
using Negocio.src.Contratos.Impuesto_locales;
using Negocio.src.Mappers.CFDIApi.Impuestos_Locales;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.Impuestos_locales
{
    public class ImpuestoLocalTrasladadoService : IImpuestoLocalTrasladadoService
    {
        private IDbConnection _connection;
        IImpuestoLocalTrasladadoRepository _impuestoLocalTrasladado;
        /// <summary>
        /// An injected repository is used as given; otherwise one is created on the supplied
        /// connection and configuration.
        /// </summary>
        public ImpuestoLocalTrasladadoService(IDbConnection connection, Configuracion configuracion, IImpuestoLocalTrasladadoRepository impuestoLocalTrasladado = null)
        {

            _impuestoLocalTrasladado = impuestoLocalTrasladado != null ? impuestoLocalTrasladado : new ImpuestoLocalTrasladadoRepository(connection, configuracion);

        }

        /// <summary>
        /// Null is rejected before the insert reaches the repository.
        /// </summary>
        public int add(ImpuestosTrasladadosLocales value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            int id = 0;
            _impuestoLocalTrasladado.add(value);
            return id;
        }

        /// <summary>
        /// The awaited insert lets repository exceptions propagate through the returned task.
        /// </summary>
        public async Task<int> addAsync(ImpuestosTrasladadosLocales value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            int id = 0;
            await _impuestoLocalTrasladado.addAsync(value);
            return id;
        }

        /// <summary>
        /// Needs both the UUID and the procedencia to match, whereas delete(uuid) ignores
        /// procedencia.
        /// </summary>
        public bool delete(string uuid, string procedencia)
        {
            return _impuestoLocalTrasladado.deleteWhereUUIDAndProcedencia(uuid, procedencia); ;
        }

        public bool delete(string uuid)
        {
            return _impuestoLocalTrasladado.delete(uuid);
        }

        /// <summary>
        /// Clears transferred rows only; ImpuestoLocalService.deleteAll calls this before it
        /// removes headers.
        /// </summary>
        public bool deleteAll()
        {
            return _impuestoLocalTrasladado.deleteAll();
        }

        public bool deleteByProcedencia(string procedencia)
        {
            return _impuestoLocalTrasladado.deleteWhereProcedencia(procedencia);
        }

        /// <summary>
        /// The entity from findOne is turned into a model by a mapping extension method.
        /// </summary>
        public ImpuestoLocalTrasladadoModel get(string id)
        {
            var ImpuestoLocalTrasladado = _impuestoLocalTrasladado.findOne(id);
            return ImpuestoLocalTrasladado.MapingEntitiesToModel();
        }

        public IEnumerable<ImpuestoLocalTrasladadoModel> getAll()
        {
            var ImpuestoLocalTraslados = _impuestoLocalTrasladado.findAll();
            return ImpuestoLocalTraslados.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// The procedencia and search parameters go to the repository query, and the rows are
        /// mapped to models after loading.
        /// </summary>
        public IEnumerable<ImpuestoLocalTrasladadoModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            var impuestoLocalRetenido = _impuestoLocalTrasladado.findAllProcedenciaFull(procedencia, ParametrosBusquedaSQL);
            return impuestoLocalRetenido.MapingIEnumerableEntitiesToModel();
        }



       

        /// <summary>
        /// In-memory filter on UUID, header GUID and procedencia with exact, case-sensitive string
        /// equality. An empty or unmatched sequence yields an empty list, and a null sequence
        /// throws from Where.
        /// </summary>
        public List<ImpuestoLocalTrasladadoModel> getListWhereUUIDAndIdGuidImpuestosLocalAndTipoProcedencia(IEnumerable<ImpuestoLocalTrasladadoModel> ImpuestoLocalesTraslados, string uuid, string idGuidImpuestoLocal, string TipoProcedencia)
        {

            List<ImpuestoLocalTrasladadoModel> lstOut = null;
            var ImpuestoLocalTrasladado = ImpuestoLocalesTraslados.Where(ImpuestosLocal => ImpuestosLocal.UUID == uuid && ImpuestosLocal.IdGuidImpuestoLocal == idGuidImpuestoLocal
            && ImpuestosLocal.Procedencia == TipoProcedencia);
            if (ImpuestoLocalTrasladado != null)
            {
                lstOut = ImpuestoLocalTrasladado.ToList();
                ImpuestoLocalTrasladado = null;
            }
            return lstOut;
        }

        /// <summary>
        /// Rejects null, then converts the model to the entity form that the repository update
        /// takes.
        /// </summary>
        public bool update(ImpuestoLocalTrasladadoModel value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            var ImpuestoLocalTrasladadoM = value.MapingModelToEntities();
            return _impuestoLocalTrasladado.update(ImpuestoLocalTrasladadoM);
        }
    }
}
