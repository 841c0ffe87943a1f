/*
 * Serves related-document records for payments: models are mapped to entities before writes and
 * entities back to models on reads, and every database call goes to a document repository.
 * Deleting by procedencia, or deleting everything, also clears the rows held by the retention and
 * transfer services, and it clears those first. The constructor gives all three dependencies the
 * same connection and configuration. One query method filters a collection already loaded in
 * memory instead of calling the repository.
 */
using AccesoDatos.Contratos;
using AccesoDatos.Repositorios.Pagos;
using Common.Contratos;
using Common.src.Contractos.CRUD;
using Common.src.Entidades;
using Common.src.Entidades.Pago;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Common.src.Model.Pago;
using Common.src.Utilerias;
using Negocio.src.Contratos;
using Negocio.src.Contratos.CRUD.Find;
using Negocio.src.Contratos.Pagos;
using Negocio.src.Mappers.CFDIApi.Pagos;
using Negocio.src.Servicio.CFDI.PagoService;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Negocio.Servicio.PagoService
{
    public class DocumentoRelacionadoService : IDocumentoRelacionadoService
    {
        //INJECTION
        private IDocumentoRelacionadoRepository _documentosRelacionadosRepository;
        private IPagoRetencionesDRService _pagoRetencionsDRService;
        private IPagoTrasladosDRService _pagoTrasladosDRervice;

        /// <summary>
        /// Each dependency left null is built here from the same connection, passed through
        /// ConexionDbUtils.validarConexion once for each default created. Tests can inject any
        /// subset, and the rest share one connection.
        /// </summary>
        public DocumentoRelacionadoService(IDbConnection connection, Configuracion configuracion,
            IDocumentoRelacionadoRepository documentoRelacionadoRepository = null,
            IPagoTrasladosDRService pagoTrasladosDRervice = null,
            IPagoRetencionesDRService pagoRetencionsDRService = null)
        {
            this._documentosRelacionadosRepository = documentoRelacionadoRepository ?? new DocumentoRelacionadoRepository(ConexionDbUtils.validarConexion(connection), configuracion);
            this._pagoRetencionsDRService = pagoRetencionsDRService ?? new PagoRetencionesDRService(ConexionDbUtils.validarConexion(connection), configuracion);
            this._pagoTrasladosDRervice = pagoTrasladosDRervice ?? new PagoTrasladosDRService(ConexionDbUtils.validarConexion(connection), configuracion);
        }


        public bool update(DocumentoRelacionadoModel value)
        {
            // The null check runs before mapping, so a null model fails with ArgumentNullException
            // and the repository is never reached.
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            var documentoRelacionEntocy = value.MapingModelToEntities();
            return _documentosRelacionadosRepository.update(documentoRelacionEntocy);
        }

        /// <summary>
        /// Returns what the repository's add returns: 1 when the row was stored, 0 on a logged failure.
        /// </summary>
        public int add(DocumentoRelacionado value)
        {
            int id = 0;
            id = _documentosRelacionadosRepository.add(value);
            return id;
        }

        /// <summary>
        /// Returns the repository's result (1 stored, 0 failed) once the save completes.
        /// </summary>
        public async Task<int> addAsync(DocumentoRelacionado value)
        {
            int id = 0;
            id = await _documentosRelacionadosRepository.addAsync(value);
            return id;
        }

        public bool delete(string Value)
        {
            return _documentosRelacionadosRepository.delete(Value);
        }

        public bool delete(string uuid, string procedencia)
        {
            return _documentosRelacionadosRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        public bool deleteByProcedencia(string procedencia)
        {
            // Retention rows, then transfer rows, then related documents are deleted for the
            // procedencia. response is overwritten at each step, so the returned value is only the
            // document repository's result, and a false from either earlier delete is not
            // reported.
            bool response = false;
            response = _pagoRetencionsDRService.deleteByProcedencia(procedencia);
            response = _pagoTrasladosDRervice.deleteByProcedencia(procedencia);
            response = _documentosRelacionadosRepository.deleteWhereProcedencia(procedencia);
            return response;
        }

        public bool deleteAll()
        {
            // Uses the same three-step order as deleteByProcedencia, over all rows; again only the
            // final repository delete decides the returned value.
            bool response = false;
            response = _pagoRetencionsDRService.deleteAll();
            response = _pagoTrasladosDRervice.deleteAll();
            response = _documentosRelacionadosRepository.deleteAll();
            return response;
        }
        
        public DocumentoRelacionadoModel get(string Id)
        {
            DocumentoRelacionado documentoRelacionadoEntity = _documentosRelacionadosRepository.findOne(Id);
            return documentoRelacionadoEntity.MapingEntitiesToModel();
        }

        public IEnumerable<DocumentoRelacionadoModel> getAll()
        {
            var documentoRelacionadoEntity = _documentosRelacionadosRepository.findAll();
            return documentoRelacionadoEntity.MapingIEnumerableEntitiesToModel();
        }

        public IEnumerable<DocumentoRelacionadoModel> getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(string UUIDRelacion, string UUID, string TipoProcedencia)
        {
            // Queries the repository by relation UUID, UUID and procedencia together, and maps
            // each returned entity to a model.
            var documentoRelacionadoEntity = _documentosRelacionadosRepository.findAnyByUUIRelacionAndUUIDAndProcedencia(UUIDRelacion, UUID, TipoProcedencia);
            return documentoRelacionadoEntity.MapingIEnumerableEntitiesToModel(); ;
        }

        public List<DocumentoRelacionadoModel> getListWhereUUIDAndIdConceptoAndTipoProcedencia(
            IEnumerable<DocumentoRelacionadoModel> documentoRelacionadoModel,
            string uuid, string idPago, string TipoProcedencia)
        {
            List<DocumentoRelacionadoModel> documentoRelacionadoModelList = null;
            // Makes no database call: filters the given collection with case-sensitive string
            // equality on UUID, IdGuidPago and Procedencia, and all three must match. For example,
            // a document with UUID "A", IdGuidPago "P1" and Procedencia "X" matches only the
            // arguments "A", "P1", "X". No match yields an empty list, and a null collection makes
            // Where throw ArgumentNullException.
            documentoRelacionadoModelList = documentoRelacionadoModel.Where(documento => documento.UUID == uuid &&
                    documento.IdGuidPago == idPago
                    &&
                    documento.Procedencia == TipoProcedencia
            ).ToList();
            return documentoRelacionadoModelList;
        }

        public IEnumerable<DocumentoRelacionadoModel> getAllProcedenciaCFDI(string procedencia)
        {
            // Returns the related documents for one procedencia, mapped to models.
            var documentoRelacionadoEntity =  _documentosRelacionadosRepository.findAllProcedencia(procedencia);
            return documentoRelacionadoEntity.MapingIEnumerableEntitiesToModel();
        }
    }
}
