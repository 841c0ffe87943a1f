/*
 * Stores the tax entries of a payment and the taxes under each. For every entry, load and
 * loadAsync make a new Guid, then map and add a PagoImpuesto row linked to the payment by
 * IdGuidPago. They pass that Guid to LoadPagoImpuestoTrasladado for transferred taxes and to
 * LoadPagoImpuestoRetenido for withheld ones. Entries are handled in order, and one entry with its
 * children finishes before the next starts. Errors are logged and rethrown, so a failure in the
 * transferred-tax loader stops the whole list.
 */
using Common.src.Entidades.Pago;
using Common.src.Enum;
using Common.src.Model.Pago;
using Common.src.Model.Configuraciones;
using Negocio.src.Contratos;
using Negocio.src.Contratos.Pagos;
using Negocio.src.Servicio.PagoService;
using System;
using Negocio.src.Mappers.CFDIApi.Pagos;
using System.Collections.Generic;
using CFDI.src;
using System.Threading.Tasks;

namespace Negocio.src.Impl.CFDI.PagosAdapter
{
    public class LoadPagoImpuestos
    {
        private System.Data.IDbConnection _conection;
        /// <summary>
        /// Passed on to the child loaders built for each entry.
        /// </summary>
        private readonly Configuracion configuracion;

        private IPagoImpuestoService _pagoImpuestoService;
        public LoadPagoImpuestos(System.Data.IDbConnection connection, Configuracion configuracion, IPagoImpuestoService pagoImpuestoService = null)
        {

            _conection = connection;
            this.configuracion = configuracion;
            // A supplied service is used as is; otherwise a PagoImpuestoService on the same
            // connection is created with its other arguments null.
            _pagoImpuestoService = pagoImpuestoService ?? new PagoImpuestoService(_conection, configuracion, null,null,null); ;

        }

         

        public void load(List<ImporteImpuesto> jmporteImpuestoCFDI, string IdGuidPago,  TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                // A null list throws here and is logged and passed on by the catch below; an
                // empty list stores nothing.
                foreach (var importe in jmporteImpuestoCFDI)
                {
                    // A fresh key per entry keeps the children of one entry apart from those of
                    // the next.
                    var IdGuidPagoImpuesto = Guid.NewGuid();
                    PagoImpuesto impuesto = Negocio.src.Mappers.CFDIApi.Pagos.PagoImpuestoExtension.MapingCFDIToModel(importe,UUID,IdGuidPago,TipoProcedencia, IdGuidPagoImpuesto.ToString());             
                    // The parent row is added before its children, so its key is stored before
                    // theirs.
                    _pagoImpuestoService.add(impuesto);

                    // getTrasladados and getRetenidos must not return null, or the count check
                    // throws; an entry with no taxes under it stores only its own row.
                    if (importe.getTrasladados().Count>0) {
                        // A new loader is built per entry, with its default service rather than
                        // any service supplied to this class.
                        var loadtrasladado =  new LoadPagoImpuestoTrasladado(_conection, configuracion);
                        loadtrasladado.load(importe.getTrasladados(), IdGuidPagoImpuesto.ToString(), TipoProcedencia, UUID);
                    }

                    if (importe.getRetenidos().Count>0) {
                        var loadRetenido =  new LoadPagoImpuestoRetenido(_conection, configuracion);
                        loadRetenido.load(importe.getRetenidos(), IdGuidPagoImpuesto.ToString(), TipoProcedencia, UUID);
                    }
                }

            }
            catch (Exception ex)
            {

                // Failures are logged and passed on, so the caller learns of a partial load;
                // children added before the error stay stored.
                Common.Loggin.LoggerService.LogError(ex.Message, TipoLog.LOG_INFO);
                throw;
            }
        }

        public async Task loadAsync(List<ImporteImpuesto> jmporteImpuestoCFDI, string IdGuidPago,  TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                foreach (var impuestox in jmporteImpuestoCFDI)
                {
                    // Same per-entry key as in load; each await finishes before the next entry is
                    // mapped.
                    var IdGuidPagoImpuesto = Guid.NewGuid();
                    PagoImpuesto impuesto = Negocio.src.Mappers.CFDIApi.Pagos.PagoImpuestoExtension.MapingCFDIToModel(impuestox,UUID,IdGuidPago,TipoProcedencia, IdGuidPagoImpuesto.ToString());             
                    await _pagoImpuestoService.addAsync(impuesto);

                    if (impuestox.getTrasladados().Count>0) {
                        var loadTrasladado =  new LoadPagoImpuestoTrasladado(_conection, configuracion);
                        await loadTrasladado.loadAsync(impuestox.getTrasladados(), IdGuidPagoImpuesto.ToString(), TipoProcedencia, UUID);
                    }

                    if (impuestox.getRetenidos().Count>0) {
                        var loadRetenido =  new LoadPagoImpuestoRetenido(_conection, configuracion);
                        await loadRetenido.loadAsync(impuestox.getRetenidos(), IdGuidPagoImpuesto.ToString(), TipoProcedencia, UUID);
                    }
                }

            }
            catch (Exception ex)
            {
                // As in load, the exception is logged and rethrown.
                Common.Loggin.LoggerService.LogError(ex.Message, TipoLog.LOG_INFO);
                throw;
            }

        }

        
    }
}
