/*
 * Stores the tax groups of one payment and, under each group, its transferred and withheld tax
 * entries. Each group gets a new GUID and is mapped with the document UUID, the payment's GUID and
 * the origin. It is saved before its children, which carry the group's GUID. The two paths use
 * different models and loaders. load takes ImporteImpuesto groups and hands their entries to
 * LoadPagoImpuestoTrasladado and LoadPagoImpuestoRetenido. loadAsync takes ImpuestosP groups and
 * uses LoadPagoImpuestoTrasladado20 and LoadPagoImpuestoRetenido20. Groups are processed in list
 * order.
 */
using Negocio.src.Contratos.Pagos;
using CFDI.src;
using Common.src.Entidades.Pago;
using Common.src.Enum;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using Common.Loggin;
using Common.src.Model.Configuraciones;
using Negocio.Servicio.PagoService;
using Negocio.src.Impl.CFDI.PagosAdapter;
using Negocio.src.Mappers.CFDIApi.Pagos;
using Negocio.src.Mapping.CFDIApi.Pagos;
using Negocio.src.Servicio.PagoService;

namespace Negocio.src.Agregados.CFDI.Pagos20Adapter
{
    public class LoadPagoImpuestos20
    {
        IDbConnection _conection;
        private readonly Configuracion configuracion;
        /// <summary>
        /// Chosen once in the constructor, whereas the child loaders are built per group and create
        /// their own services from the connection and configuration.
        /// </summary>
        private IPagoImpuestoService _pagoImpuestoService;

        public LoadPagoImpuestos20(
            IDbConnection connection,
            Configuracion configuracion,
            IPagoImpuestoService pagoImpuestoService = null
            )
        {
            _conection = connection;
            this.configuracion = configuracion;
            _pagoImpuestoService = pagoImpuestoService != null ? pagoImpuestoService : new PagoImpuestoService(_conection, configuracion);
        }

        public void load(
            List<ImporteImpuesto> jmporteImpuestoCFDI,
            string IdGuidPago,
            TipoProcedencia TipoProcedencia,
            string UUID
            )
        {
            try
            {
                foreach (var x in jmporteImpuestoCFDI)
                {
                    // One GUID per group, used both as the group's own id and as the parent id of
                    // its tax entries.
                    Guid guid = Guid.NewGuid();
 
                    var impuestos = PagoImpuestoExtension.MapingCFDIToModel(
                        x,
                        UUID
                        , IdGuidPago,
                        TipoProcedencia,
                        guid.ToString()
                        );


                    _pagoImpuestoService.add(impuestos);

                    // Child loaders are only created for non-empty lists; a null list would throw
                    // here and be rethrown by the catch.
                    if (x.getTrasladados().Count > 0)
                    {
                        LoadPagoImpuestoTrasladado loadTrasladado = new LoadPagoImpuestoTrasladado(_conection, configuracion);
                        loadTrasladado.load(x.getTrasladados(), guid.ToString(), TipoProcedencia, UUID);
                    }
                    
                    if (x.getRetenidos().Count > 0)
                    {
                        LoadPagoImpuestoRetenido loadRetenido = new LoadPagoImpuestoRetenido(_conection, configuracion);
                        loadRetenido.load(x.getRetenidos(), guid.ToString(), TipoProcedencia, UUID);
                    }


                }
            }
            catch(Exception ex) {
                // Exceptions rethrown by the child loaders end up here too; a failure skips every
                // later group and is logged and passed on to the caller.
                LoggerService.LogError(ex.Message,TipoLog.LOG_INFO);
                throw;
            }
        }
       
        public async Task loadAsync(
           List<global::CFDI.src.Complementos.Pagos.ImpuestosP> jmporteImpuestoCFDI ,
           string IdGuidPago,
           TipoProcedencia TipoProcedencia,
           string UUID
           )
        {
            try {
                // Each group, together with all its children, finishes before the next group
                // starts, because every call is awaited in sequence.
                foreach (var impuestox in jmporteImpuestoCFDI)
                {

                    // The same per-group GUID rule as in load: stored with the group and handed to
                    // both child loaders.
                    var guid = Guid.NewGuid();

                    var impuesto = PagoImpuestosPExtension.MapingCFDIToModel(
                        impuestox,
                        UUID,
                        IdGuidPago,
                        TipoProcedencia,
                        guid.ToString());

                    await _pagoImpuestoService.addAsync(impuesto);

                    // getTrasladoP and getRetencionP supply the asynchronous path's entries; for
                    // each group, transferred entries are stored before withheld ones.
                    if (impuestox.getTrasladoP().Count > 0)
                    {
                        LoadPagoImpuestoTrasladado20 loadTrasladado = new LoadPagoImpuestoTrasladado20( _conection, configuracion);
                        await loadTrasladado.loadAsync(impuestox.getTrasladoP(), guid.ToString(), TipoProcedencia, UUID);
                    }
                    
                    if (impuestox.getRetencionP().Count >0)
                    {
                        LoadPagoImpuestoRetenido20 loadRetenido = new LoadPagoImpuestoRetenido20(_conection, configuracion);
                        await loadRetenido.loadAsync(impuestox.getRetencionP(), guid.ToString(), TipoProcedencia, UUID);
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged and passed on, so LoadPago20 learns that this group was not stored.
                LoggerService.LogError(ex.Message,TipoLog.LOG_INFO);
                throw;
            }
        }
    }
}
