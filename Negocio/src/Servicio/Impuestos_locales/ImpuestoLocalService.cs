/*
 * Coordinates the local-tax header records with their retained and transferred child services.
 * Single-record reads, inserts, updates and deletes touch only the header repository, with
 * entity-model mapping done by extension methods. Bulk deletes, by procedencia or for every row,
 * run through the retained service, then the transferred service, then the header repository.
 * Child services are built on the same connection when not supplied. A helper picks one header
 * from an already loaded sequence.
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
using Negocio.src.Contratos.Impuesto_locales2;
using Negocio.src.Mappers.CFDIApi.Impuestos_Locales;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.Impuestos_locales
{
    public class ImpuestoLocalService : IImpuestoLocalService
    {
        IImpuestoLocalRetenidoService _impuestoLocalRetenido;
        IImpuestoLocalTrasladadoService _impuestoLocalTrasladado;
        IImpuestosLocalRepository _impuestoLocal;
        private IDbConnection _connection;

        /// <summary>
        /// Each dependency is optional; null ones get concrete implementations built on the given
        /// connection and configuration.
        /// </summary>
        public ImpuestoLocalService(IDbConnection connection, Configuracion configuracion, IImpuestosLocalRepository impuestoLocal = null,
            IImpuestoLocalRetenidoService impuestoLocalRetenido = null, IImpuestoLocalTrasladadoService impuestoLocalTrasladado = null)
        {
            _impuestoLocal = impuestoLocal != null ? impuestoLocal : new ImpuestoLocalRepository(connection, configuracion);
            _impuestoLocalRetenido = impuestoLocalRetenido != null ? impuestoLocalRetenido : new ImpuestoLocalRetenidoService(connection, configuracion);
            _impuestoLocalTrasladado = impuestoLocalTrasladado != null ? impuestoLocalTrasladado : new ImpuestoLocalTrasladadoService(connection, configuracion);
        }

        /// <summary>
        /// Null is rejected before the header insert is attempted.
        /// </summary>
        public int add(ImpuestosLocales value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            int id = 0;
            _impuestoLocal.add(value);
            return id;
        }

        public async Task<int> addAsync(ImpuestosLocales value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            int id = 0;
            await _impuestoLocal.addAsync(value);
            return id;
        }

        /// <summary>
        /// Only header rows are removed here; retained and transferred rows for the same UUID stay
        /// untouched.
        /// </summary>
        public bool delete(string uuid, string procedencia)
        {
            return _impuestoLocal.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        public bool delete(string uuid)
        {
            return _impuestoLocal.delete(uuid);
        }

        /// <summary>
        /// Child rows go first, then headers. Each assignment overwrites ok, so the result reflects
        /// only the header delete: if the retained delete returns false and the header delete true,
        /// this returns true. An exception in an earlier step stops the later ones.
        /// </summary>
        public bool deleteAll()
        {
            var ok = false;
            ok = _impuestoLocalRetenido.deleteAll();
            ok = _impuestoLocalTrasladado.deleteAll();
            ok = _impuestoLocal.deleteAll();
            return ok;
        }

        /// <summary>
        /// Same order as deleteAll, limited to one procedencia; the returned flag again comes only
        /// from the header repository.
        /// </summary>
        public bool deleteByProcedencia(string procedencia)
        {
            var ok = false;
            ok = _impuestoLocalRetenido.deleteByProcedencia(procedencia);
            ok = _impuestoLocalTrasladado.deleteByProcedencia(procedencia);
            ok = _impuestoLocal.deleteWhereProcedencia(procedencia);
            return ok;
        }

        public ImpuestoLocalModel get(string id)
        {
            var impuestoLocal = _impuestoLocal.findOne(id);
            return impuestoLocal.MapingEntitiesToModel();
        }

        public IEnumerable<ImpuestoLocalModel> getAll()
        {
            var impuestoLocal = _impuestoLocal.findAll();
            return impuestoLocal.MapingIEnumerableEntitiesToModel();
        }

        public bool update(ImpuestoLocalModel value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            // The model is converted to the entity form before the repository update.
            var impuestoLocalE = value.MapingModelToEntities();
            return _impuestoLocal.update(impuestoLocalE);
        }


        /// <summary>
        /// The procedencia and search parameters go to the repository query; results are mapped
        /// after loading.
        /// </summary>
        public IEnumerable<ImpuestoLocalModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            var impuestoLocal = _impuestoLocal.findAllProcedenciaFull(procedencia, ParametrosBusquedaSQL);
            return impuestoLocal.MapingIEnumerableEntitiesToModel();
        }


        /// <summary>
        /// Returns the first item whose UUID and Procedencia match exactly (ordinal,
        /// case-sensitive), or null when none does. With several matches, sequence order decides
        /// which one is returned, and a null sequence makes Where throw.
        /// </summary>
        public ImpuestoLocalModel getListWhereFirstOrDefault(IEnumerable<ImpuestoLocalModel> ImpuestoLocales, string uuid, string TipoProcedencia)
        {
           
                ImpuestoLocalModel lstOut = null;
                var impuestoLocalRetenido = ImpuestoLocales.Where(ImpuestosLocal => ImpuestosLocal.UUID == uuid && ImpuestosLocal.Procedencia == TipoProcedencia);
                if (impuestoLocalRetenido != null)
                {
                lstOut = impuestoLocalRetenido.FirstOrDefault();
                    impuestoLocalRetenido = null;
                }
                return lstOut;
        }
    }
}
