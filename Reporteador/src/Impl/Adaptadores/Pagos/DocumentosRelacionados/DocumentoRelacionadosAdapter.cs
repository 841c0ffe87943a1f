/*
 * Builds the related-document list of a payment for the report and attaches each document's
 * withholding and transfer tax rows. The constructor reads all related documents of one source
 * type once and keeps them in _documento. Each extraer call hands that cached list to the document
 * service, which picks the rows matching a payment id and UUID. It then asks the withholding and
 * transfer services for the rows of each document. A failure whose message mentions a locked
 * database is retried once, guarded by a flag shared with the recursive call, and Dispose drops
 * the cached list.
 */
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Model.Pago;
using Negocio.src.Contratos.Pagos;
using Negocio.src.Servicio.CFDI.PagoService;
using Negocio.Servicio.PagoService;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Reporteador.src.Impl.Adaptadores.Pagos.DocumentosRelacionados
{
    public class DocumentoRelacionadosAdapter : IDisposable
    {
        private readonly IDocumentoRelacionadoService _documentoService;
        private IEnumerable<DocumentoRelacionadoModel> _documento;
        private IPagoRetencionesDRService _retencionDR;
        private IEnumerable<PagoRetencionesDRModel> _listaRetencionesDR;
        private IEnumerable<PagoTrasladosDRModel> _listaTrasladoDR;
        private IPagoTrasladosDRService _traladosDR;

        /// <summary>
        /// The source type, converted once into the string form that every service filter here
        /// receives, so each call compares against the same value.
        /// </summary>
        private string _tipoProcedencia;
        /// <summary>
        /// True only while the single retry of extraer is running. It stops the nested call from
        /// retrying again and is reset in a finally block.
        /// </summary>
        private bool _reintentando;

        /// <summary>
        /// Constructor parametrisado
        /// </summary>
        public DocumentoRelacionadosAdapter(IDbConnection connection, Configuracion configuracion, TipoProcedencia tipoProcedencia,
                                  IDocumentoRelacionadoService documento = null,
                                  IPagoTrasladosDRService trasladoDR = null, IPagoRetencionesDRService retencionDR = null)
        {

            // Converted before the services are built because the initial load below already needs
            // it.
            _tipoProcedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(tipoProcedencia);

            // A null argument falls back to a concrete service built on the given connection and
            // configuration; passing an implementation replaces it.
            _documentoService = documento ?? new DocumentoRelacionadoService(connection, configuracion);
            _retencionDR = retencionDR ?? new PagoRetencionesDRService(connection, configuracion);
            _traladosDR = trasladoDR ?? new PagoTrasladosDRService(connection, configuracion);
            // Reads the whole source-type set during construction, so creating the adapter costs
            // one full read and every later extraer call reuses it.
            _documento = _documentoService.getAllProcedenciaCFDI(_tipoProcedencia);
        }

        /// <summary>
        /// Método para extraer información relacionada con los pagos y usar el idPago y UUID
        /// </summary>
        public List<DocumentoRelacionadoModel> extraer(string idPago, string uuid)
        {
            // Starts empty, so a null result from the service yields an empty list, never null.
            List<DocumentoRelacionadoModel> documentoRelacionados = new List<DocumentoRelacionadoModel>();
            try
            {
                List<DocumentoRelacionadoModel> listaDR = _documentoService.getListWhereUUIDAndIdConceptoAndTipoProcedencia(_documento,uuid ,idPago , _tipoProcedencia);
                if (listaDR != null)
                {
                    foreach (DocumentoRelacionadoModel newDoc in listaDR)
                    {
                        // Looked up per document by its own guid, UUID and source, so N matching
                        // documents mean 2N service calls; for example, 3 documents give 6 calls.
                        IEnumerable<PagoRetencionesDRModel> retenerDR = _retencionDR.getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(newDoc.IdGuidDR, newDoc.UUID, newDoc.Procedencia);
                        IEnumerable<PagoTrasladosDRModel> tradadoDR = _traladosDR.getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(newDoc.IdGuidDR, newDoc.UUID, newDoc.Procedencia);

                        //Actualizar datos
                        if (retenerDR != null)
                        {
                            // Enumerates the result into a List that the document then holds. A
                            // null result leaves PagoRetencionDR as it was.
                            List< PagoRetencionesDRModel> nueva = new List<PagoRetencionesDRModel>();
                            foreach (PagoRetencionesDRModel item in retenerDR)
                            {
                                nueva.Add(item);
                            }
                            newDoc.PagoRetencionDR = nueva ;
                        }

                        // Same pattern for transfer rows; a null result leaves PagoTrasladadoDR
                        // untouched.
                        if (tradadoDR != null)
                        {
                            List<PagoTrasladosDRModel> nuevotradadodr = new List<PagoTrasladosDRModel>();
                            foreach (PagoTrasladosDRModel item in tradadoDR)
                            {
                                nuevotradadodr.Add(item);
                            }
                            newDoc.PagoTrasladadoDR = nuevotradadodr;
                        }
                        //Luego se añaden
                        documentoRelacionados.Add(newDoc);
  
                    }

                }
           
            }
            catch (Exception ex)
            {
                // A failure whose message contains "database is locked" is retried once after a
                // short wait. If it fails again, or on any other error, the error propagates.
                if (ex.Message.Contains("database is locked") && !_reintentando)
                {
                    // Blocks the calling thread for 500 ms before retrying.
                    Task.Delay(500).Wait();
                    _reintentando = true;
                    try
                    {
                        // The retry rebuilds the result from the start, and documents collected
                        // before the failure are dropped along with this call's local list.
                        return extraer(idPago, uuid);
                    }
                    finally
                    {
                        // Reset even when the retry throws, so the next extraer call may retry
                        // again.
                        _reintentando = false;
                    }
                }
                else
                {
                    throw;
                }
            }

            return documentoRelacionados;
        }
        public void Dispose()
        {
            if (_documento != null)
            {
                _documento.ToList().Clear();
                _documento = null;
            }
        }


    }
}
