/*
 * Exposes CRUD and lookup operations over transferred-tax concept records by forwarding each call
 * to an IConceptosTrasladadosRepository and converting between ConceptoImpuestoTrasladado entities
 * and ConceptoImpuestoTrasladadoModel objects through the mapper extension methods. update maps a
 * model to an entity before calling the repository, while add and addAsync take the entity
 * directly, and reads map the returned entities back to models. One list overload loads every
 * record of a procedencia and narrows them in memory, while two other filters work only on a
 * sequence the caller supplies and touch no storage. The only state is the repository chosen at
 * construction.
 */
using Common.Contratos;
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Common.src.Utilerias;
using Negocio.src.Contratos;
using Negocio.src.Mappers.CFDIApi;
using Negocio.src.Mappers.Listados;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Negocio.Servicio
{
    public class ConceptoTrasladadoService : IConceptoTrasladadoService
    {
        /// <summary>
        /// Set once in the constructor and used by every method; no method reassigns it.
        /// </summary>
        private IConceptosTrasladadosRepository? _conceptosTrasladadosRepository;

        /// <summary>
        /// When a repository is passed it is used as is and the connection is never handed to
        /// validarConexion; only a null argument makes the constructor build a
        /// ConceptoImpuestoTrasladadoRepository over the validated connection and the
        /// configuration.
        /// </summary>
        public ConceptoTrasladadoService(IDbConnection connection, Configuracion configuracion, IConceptosTrasladadosRepository? conceptosImpuestosTrasladados = null)
        {
          _conceptosTrasladadosRepository = conceptosImpuestosTrasladados ?? new AccesoDatos.Repositorios.ConceptoImpuestoTrasladadoRepository(Common.src.Utilerias.ConexionDbUtils.validarConexion(connection), configuracion);
        }

        /// <summary>
        /// Maps the model to an entity first and returns the repository's success flag unchanged.
        /// </summary>
        public bool update(ConceptoImpuestoTrasladadoModel value)
        {
            ConceptoImpuestoTrasladado conceptoImpuesto = value.MapingModelToEntities();
            return _conceptosTrasladadosRepository.update(conceptoImpuesto);
        }
        /// <summary>
        /// Returns whatever id the repository reports, since the initial 0 is always overwritten;
        /// exceptions from the repository propagate to the caller.
        /// </summary>
        public int add(ConceptoImpuestoTrasladado value)
        {
            int id = 0;
            id = _conceptosTrasladadosRepository.add(value);
            return id;
        }

        /// <summary>
        /// Awaits the repository's asynchronous insert; nothing here catches or logs failures, so a
        /// faulted task surfaces at the caller's await.
        /// </summary>
        public async Task<int> addAsync(ConceptoImpuestoTrasladado value)
        {
            int id = 0;

           id = await _conceptosTrasladadosRepository.addAsync(value);

            return id;

        }




        /// <summary>
        /// Deletes by a single key string; the two-argument overload below narrows by UUID and
        /// procedencia instead.
        /// </summary>
        public bool delete(string Value)
        {
            return _conceptosTrasladadosRepository.delete(Value);
        }

        public bool delete(string uuid, string procedencia)
        {
            return _conceptosTrasladadosRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        public bool deleteByProcedencia(string procedencia)
        {
            return _conceptosTrasladadosRepository.deleteWhereProcedencia(procedencia);
        }


        public bool deleteAll()
        {
            return _conceptosTrasladadosRepository.deleteAll();
        }

        /// <summary>
        /// The entity from findOne is mapped straight to a model with no null check in this method.
        /// </summary>
        public ConceptoImpuestoTrasladadoModel get(string Id)
        {
            ConceptoImpuestoTrasladado conceptoImpuesto = _conceptosTrasladadosRepository.findOne(Id);
            return conceptoImpuesto.MapingEntitiesToModel();
        }



        public IEnumerable<ConceptoImpuestoTrasladadoModel> getAll()
        {

            var conceptoImpuesto = _conceptosTrasladadosRepository.findAll();
            return conceptoImpuesto.MapingIEnumerableEntitiesToModel();
        }





        /// <summary>
        /// Filtering by relation UUID, UUID and procedencia is done by the repository, not in
        /// memory.
        /// </summary>
        public IEnumerable<ConceptoImpuestoTrasladadoModel> getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(string UUIDRelacion, string UUID, string TipoProcedencia)
        {

            var conceptoImpuesto = _conceptosTrasladadosRepository.findAnyByUUIRelacionAndUUIDAndProcedencia(UUIDRelacion, UUID, TipoProcedencia);
            return conceptoImpuesto.MapingIEnumerableEntitiesToModel();
        }


        /// <summary>
        /// Loads every record for TipoProcedencia through getAllProcedenciaCFDI, materializes them,
        /// then filters by UUID and concept GUID in memory. Example: with TipoProcedencia "X",
        /// every "X" row is fetched and only rows whose UUID and IdGuidConcepto both equal the
        /// arguments stay. Returns an empty list when nothing matches.
        /// </summary>
        public List<ConceptoImpuestoTrasladadoModel> getListWhereUUIDAndIdConceptoAndTipoProcedencia(string uuid, string idConcepto, string TipoProcedencia)
        {
            List<ConceptoImpuestoTrasladadoModel> listaConceptoImpuesto =   getAllProcedenciaCFDI(TipoProcedencia).ToList().Where(trasladadoCFDI =>
                                                                                  trasladadoCFDI.UUID == uuid &&
                                                                                  trasladadoCFDI.IdGuidConcepto == idConcepto && trasladadoCFDI.Procedencia == TipoProcedencia).ToList();
            return listaConceptoImpuesto;
        }

      

        /// <summary>
        /// Works only on the sequence passed in and returns a lazy query: the filter and the copy
        /// into new ConceptoImpuestoTrasladadoModel objects run each time the result is enumerated,
        /// so setting properties on the returned items does not change the source items.
        /// </summary>
        public IEnumerable<ConceptoImpuestoTrasladadoModel> getListWhereUUIDAndIdConceptoAndTipoProcedencia(IEnumerable<ConceptoImpuestoTrasladadoModel> impuestosTrasladados, string uuid, string idConcepto, string TipoProcedencia)
        {
            var listaConceptoImpuesto = impuestosTrasladados.Where(trasladadoCFDI =>
                                                                                  trasladadoCFDI.UUID == uuid &&
                                                                                  trasladadoCFDI.IdGuidConcepto == idConcepto && 
                                                                                  trasladadoCFDI.Procedencia == TipoProcedencia).Select
                                                                                  (trasladadoCFDI => new ConceptoImpuestoTrasladadoModel
            {
                Base = trasladadoCFDI.Base,
                Importe = trasladadoCFDI.Importe,
                Impuesto = trasladadoCFDI.Impuesto,
                TasaCouta = trasladadoCFDI.TasaCouta,
                TipoFactor = trasladadoCFDI.TipoFactor,
                IdConceptoImpuestoTrasladado = trasladadoCFDI.IdConceptoImpuestoTrasladado,
                IdGuidConcepto = trasladadoCFDI.IdGuidConcepto,
                Procedencia = trasladadoCFDI.Procedencia,
                UUID = trasladadoCFDI.UUID
                                                                                  });
            return listaConceptoImpuesto;
        }

        /// <summary>
        /// Same filter as the overload above, but each result gets only Base; Importe, Impuesto,
        /// UUID and the other properties keep their default values on the new objects.
        /// </summary>
        public IEnumerable<ConceptoImpuestoTrasladadoModel> getListWhereUUIDAndIdConceptoAndTipoProcedenciaEncabezado(IEnumerable<ConceptoImpuestoTrasladadoModel> impuestosTrasladados, string uuid, string idConcepto, string TipoProcedencia)
        {
            var listaConceptoImpuesto = impuestosTrasladados.Where(trasladadoCFDI =>
                                                                                  trasladadoCFDI.UUID == uuid &&
                                                                                  trasladadoCFDI.IdGuidConcepto == idConcepto &&
                                                                                  trasladadoCFDI.Procedencia == TipoProcedencia).Select
                                                                                  (trasladadoCFDI => new ConceptoImpuestoTrasladadoModel
                                                                                  {
                                                                                      Base = trasladadoCFDI.Base,
                                                                                  });
            return listaConceptoImpuesto;
        }



        /// <summary>
        /// Serves as the data source for the list overload that filters in memory.
        /// </summary>
        public IEnumerable<ConceptoImpuestoTrasladadoModel> getAllProcedenciaCFDI(string procedencia)
        {
            var conceptoImpuesto = _conceptosTrasladadosRepository.findAllProcedencia(procedencia);
            return conceptoImpuesto.MapingIEnumerableEntitiesToModel();
        }

      

     
    }
}
