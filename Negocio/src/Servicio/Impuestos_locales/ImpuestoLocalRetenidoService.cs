/*
 * Wraps the repository for retained local taxes. Reads convert stored entities to
 * ImpuestoLocalRetenidoModel objects, updates convert models back to entities, and inserts take
 * the entity type directly. Deletes pass straight through by UUID, by procedencia, by both, or for
 * every row, and return the repository's boolean. One method filters an already loaded sequence in
 * memory rather than querying the database.
 */
using AccesoDatos.src.Contratos.Impuestos_locales;
using AccesoDatos.src.Repositorios.Impuestos_locales;
using AutoMapper;
using Common.src.Contractos.CRUD.Add;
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
    public class ImpuestoLocalRetenidoService : IImpuestoLocalRetenidoService
    {
        private readonly Configuracion configuracion;
        IImpuestoLocalRetenidoRepository _impuestoLocalRetenido;
        IImpuestosLocalRepository _impuestoLocal;

        /// <summary>
        /// Repositories passed in are used as given; when omitted, concrete ones are built on the
        /// same connection and configuration, so calls through this service share that connection.
        /// </summary>
        public ImpuestoLocalRetenidoService(IDbConnection connection, Configuracion configuracion,
            IImpuestoLocalRetenidoRepository impuestoLocalRetenido = null, IImpuestosLocalRepository impuestoLocal = null)
        {
            _impuestoLocalRetenido = impuestoLocalRetenido != null ? impuestoLocalRetenido : new ImpuestoLocalRetenidosRepository(connection, configuracion);
            _impuestoLocal = impuestoLocal != null ? impuestoLocal : new ImpuestoLocalRepository(connection, configuracion);
            this.configuracion = configuracion;
        }

        /// <summary>
        /// Null is rejected before the insert, so the repository never receives it.
        /// </summary>
        public int add(ImpuestosRetenidosLocales value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            int id = 0;
            _impuestoLocalRetenido.add(value);
            return id;
        }

        public async Task<int> addAsync(ImpuestosRetenidosLocales value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            int id = 0;
            // The insert is awaited, so repository exceptions surface through this method's task.
            await _impuestoLocalRetenido.addAsync(value);
           
            return id;
        }

        /// <summary>
        /// Removes rows matching both the UUID and the procedencia, unlike the single-argument
        /// overload, which goes by UUID alone.
        /// </summary>
        public bool delete(string uuid, string procedencia)
        {
            return _impuestoLocalRetenido.deleteWhereUUIDAndProcedencia(uuid, procedencia); ;
        }

        public bool delete(string uuid)
        {
            return _impuestoLocalRetenido.delete(uuid);
        }

        public bool deleteAll()
        {
            return _impuestoLocalRetenido.deleteAll();
        }

        public bool deleteByProcedencia(string procedencia)
        {
            return _impuestoLocalRetenido.deleteWhereProcedencia(procedencia);
        }

        /// <summary>
        /// findOne's entity is turned into a model by a mapping extension method.
        /// </summary>
        public ImpuestoLocalRetenidoModel get(string id)
        {
            var impuestoLocalRetenido = _impuestoLocalRetenido.findOne(id);
            return impuestoLocalRetenido.MapingEntitiesToModel();
        }

        public IEnumerable<ImpuestoLocalRetenidoModel> getAll()
        {
            var impuestoLocales = _impuestoLocalRetenido.findAll();
            return impuestoLocales.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// The procedencia filter and the search parameters are both handed to the repository
        /// query; mapping to models happens after the rows come back.
        /// </summary>
        public IEnumerable<ImpuestoLocalRetenidoModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            var impuestoLocalRetenido = _impuestoLocalRetenido.findAllProcedenciaFull(procedencia, ParametrosBusquedaSQL);
            return impuestoLocalRetenido.MapingIEnumerableEntitiesToModel();
        }



        /// <summary>
        /// Filters in memory with ordinal, case-sensitive equality on UUID, IdGuidImpuestoLocal and
        /// Procedencia, and a null argument matches only null fields. For example, uuid "A", guid
        /// "G" and procedencia "P" keep only items whose three fields equal exactly those values.
        /// No match yields an empty list, and a null source sequence makes Where throw
        /// ArgumentNullException.
        /// </summary>
        public List<ImpuestoLocalRetenidoModel> getListWhereUUIDAndIdGuidImpuestosLocalAndTipoProcedencia(IEnumerable<ImpuestoLocalRetenidoModel> ImpuestoLocalesRetenidos, string uuid, string idGuidImpuestoLocal, string TipoProcedencia)
        {
            List<ImpuestoLocalRetenidoModel> lstOut = null;
            var impuestoLocalRetenido = ImpuestoLocalesRetenidos.Where(ImpuestosLocal => ImpuestosLocal.UUID == uuid && ImpuestosLocal.IdGuidImpuestoLocal == idGuidImpuestoLocal
            && ImpuestosLocal.Procedencia == TipoProcedencia);
            if (impuestoLocalRetenido != null)
            {
                lstOut = impuestoLocalRetenido.ToList();
                impuestoLocalRetenido = null;
            }
            return lstOut;
        }


        public bool update(ImpuestoLocalRetenidoModel value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            // The model is mapped back to the entity shape that the repository's update expects.
            var impuestoLocalE = value.MapingModelToEntities();
            return _impuestoLocalRetenido.update(impuestoLocalE);
        }

      
    }
}
