/*
 * Loads the tax summary of a CFDI and then its detail lines, parent first. A fresh Guid is
 * generated for the summary, and the summary is stored through IImpuestoService. The same Guid, as
 * a string, is then passed to LoadImpuestoTrasladado and LoadImpuestoRetenido so every detail row
 * points at it. The child loaders get this class's connection and configuration, and errors
 * anywhere are logged, not thrown.
 */
using Common.Loggin;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Negocio.src.Contratos;
using Negocio.src.Mappers.CFDIApi;
using Negocio.Servicio;
using System;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Impl.CFDI.ImpuestosAdapter
{
    public class LoadImpuesto
    {
        private readonly Configuracion configuracion;
        private IImpuestoService _impuestoService;
        private IDbConnection _conection;
        public LoadImpuesto(IDbConnection connection, Configuracion configuracion,IImpuestoService impuestoService = null)
        {
            _conection = connection;
            this.configuracion = configuracion;
            // The configuration stored here is also passed to the child loaders created in both
            // methods.
            _impuestoService = impuestoService ?? new ImpuestoService(_conection, configuracion);
        }

        public void LoadCFDIToService(global::CFDI.src.ImporteImpuesto impuestosCFDI , TipoProcedencia TipoProcedencia, string UUID ,string idGuidComprobante)
        {
            try
            {
                // A null summary means nothing is loaded and the call returns quietly.
                if (impuestosCFDI != null)
                {
                    // The key is generated here rather than taken from the input; ToString()
                    // yields the hyphenated 36-character form (8-4-4-4-12 hex digits), and both
                    // the summary and its children receive that same string.
                    Guid IdGuidImpuesto = Guid.NewGuid();
                    Impuesto impuesto = ImpuestosExtension.MapingCFDIToModel(impuestosCFDI,IdGuidImpuesto.ToString(), TipoProcedencia, UUID, idGuidComprobante);
                    // The summary is added before any child, so the key the children reference is
                    // already stored; if this add throws, the catch below skips every child.
                    _impuestoService.add(impuesto);
                    // Child loaders catch their own errors, so a failure among transferred taxes
                    // does not stop the withheld ones from loading.
                    if (impuestosCFDI.getTrasladados().Count > 0)
                    {
                        LoadImpuestoTrasladado loadTraslasdado = new LoadImpuestoTrasladado(_conection,configuracion);
                        loadTraslasdado.LoadCFDIToService(impuestosCFDI.getTrasladados(), IdGuidImpuesto.ToString(), TipoProcedencia, UUID);
                    }
                    if (impuestosCFDI.getRetenidos().Count > 0)
                    {
                        LoadImpuestoRetenido loadRetenido = new LoadImpuestoRetenido(_conection,configuracion);
                        loadRetenido.LoadCFDIToService(impuestosCFDI.getRetenidos(), IdGuidImpuesto.ToString(), TipoProcedencia, UUID);
                    }
                }

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Eror en cargar Impuestos | " + ex.Message);
            }
        }

        public async Task LoadCFDIToServiceAsync(global::CFDI.src.ImporteImpuesto impuestosCFDI, TipoProcedencia TipoProcedencia, string UUID, string idGuidComprobante)
        {
            try
            {
                if (impuestosCFDI != null)
                {
                    Guid IdGuidImpuesto = Guid.NewGuid();
                    Impuesto impuesto = ImpuestosExtension.MapingCFDIToModel(impuestosCFDI, IdGuidImpuesto.ToString(),TipoProcedencia, UUID,idGuidComprobante);
                    // Each stage is awaited in turn, keeping the same summary, then transferred,
                    // then withheld order as the sync method.
                    await _impuestoService.addAsync(impuesto);
                    if (impuestosCFDI.getTrasladados().Count > 0)
                    {
                        LoadImpuestoTrasladado loadTraslasdado = new LoadImpuestoTrasladado(_conection, configuracion);
                        await loadTraslasdado.LoadCFDIToServiceAsync(impuestosCFDI.getTrasladados(), IdGuidImpuesto.ToString(), TipoProcedencia, UUID);
                    }

                    if (impuestosCFDI.getRetenidos().Count > 0)
                    {
                        LoadImpuestoRetenido loadRetenido = new LoadImpuestoRetenido(_conection, configuracion);
                        await loadRetenido.LoadCFDIToServiceAsync(impuestosCFDI.getRetenidos(),IdGuidImpuesto.ToString(),TipoProcedencia,UUID);
                    }

                }

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Eror en cargar Impuestos | " + ex.Message);
            }
        }
    }
}
