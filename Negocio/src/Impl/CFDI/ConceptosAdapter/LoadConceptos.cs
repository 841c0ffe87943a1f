/*
 * Persists a document's concepts and their nested parts. Each concept gets a new GUID and is
 * mapped and added. That GUID is then handed to the loaders for transferred taxes, withheld taxes,
 * third-party data, a-cuenta-terceros data and private-school data, so their rows point back to
 * the concept. The async variant also loads the property-account (cuenta predial) list, which the
 * blocking variant does not. Nested loaders are created per concept over the same connection and
 * configuration. An exception reaching this class is logged and ends the whole load.
 */
using CFDI.src;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Negocio.src.Agregados.CFDI.ConceptosAdapter;
using Negocio.src.Agregados.CFDI.ConceptosAdapter.PorCuentasTerceroAdapter;
using Negocio.src.Contratos;
using Negocio.src.Mappers.CFDIApi;
using Negocio.Servicio;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Impl.CFDI.ConceptosAdapter
{
    public class LoadConceptos
    {
        private readonly Configuracion configuracion;
        private IDbConnection _conection;
        private IConceptoService _conceptoService;
        public LoadConceptos(IDbConnection connection, Configuracion configuracion, IConceptoService? conceptoService = null)
        {
            _conection = connection;
            this.configuracion = configuracion;
            // A null argument selects the default service over the same connection and
            // configuration.
            _conceptoService = null == conceptoService ? new ConceptoService(_conection, configuracion) : conceptoService;
        }

        public void LoadCFDIToService(
            List<Concepto> conceptos,
            TipoProcedencia TipoProcedencia, string UUID, string idGuidComprobante)
        {
            try
            {

                // A null conceptos list throws inside the try and is only logged.
                foreach (var concepto in conceptos)
                {
                    // This GUID is both the concept row's id and the parent id given to every
                    // nested loader below.
                    Guid guid = Guid.NewGuid();
                    var conceptox = ConceptosExtension.MapingCFDIToModel(concepto,  guid.ToString(), TipoProcedencia, UUID, idGuidComprobante);
                    _conceptoService.add(conceptox);

                    // Both tax lists are tested by Count, so their getters must return a list; a
                    // null would throw and abort the remaining concepts.
                    if (concepto.getImpuestoTrasladado().Count > 0)
                    {
                        var loadImpuestoTrasladado = new LoadConceptoImpuestoTrasladado(_conection, configuracion);
                        loadImpuestoTrasladado.LoadCFDIToService(concepto.getImpuestoTrasladado(), guid.ToString(),TipoProcedencia, UUID);
                    }
    
                    if (concepto.getImpuestoRetenido().Count > 0)
                    {
                        var loadImpuestoRetenido = new LoadConceptoImpuestoRetenido(_conection, configuracion);
                        loadImpuestoRetenido.LoadCFDIToService(concepto.getImpuestoRetenido(), guid.ToString(), TipoProcedencia, UUID);
                    }

                    // These parts are single objects that may be absent, so they are tested for
                    // null instead of by count.
                    if (concepto.getPorCuentaTerceros() != null)
                    {
                        var loadConceptoPorCuentaTercero = new LoadConceptoPorCuentaTercero(_conection, configuracion);
                        loadConceptoPorCuentaTercero.LoadCFDIToService(concepto.getPorCuentaTerceros(), TipoProcedencia, UUID, guid.ToString());
                    }

                    if (concepto.getACuentaTerceros() != null)
                    {
                        var loadConceptoPorCuentaTercero = new LoadACuentaTerceros(_conection, configuracion);
                        loadConceptoPorCuentaTercero.LoadCFDIToService(concepto.getACuentaTerceros(), TipoProcedencia, UUID, guid.ToString());
                    }

                    if (concepto.getInstitucionesEducativasPrivadas() != null) 
                    {
                        var loadInstitucionesEducativasPrivadas = new LoadInstitucionesEducativasPrivadas(_conection, configuracion);
                       loadInstitucionesEducativasPrivadas.LoadCFDIToService(concepto.getInstitucionesEducativasPrivadas(), TipoProcedencia, UUID, guid.ToString());
                    }
                }
            }
            catch (Exception ex) 
            {
                // Only ex.Message is logged, and concepts after the failing one are not loaded.
                Common.Loggin.LoggerService.LogError("Eror en cargar Conceptos | "+ex.Message);
            }
        }

        public async Task LoadCFDIToServiceAsync(List<Concepto> conceptos, TipoProcedencia TipoProcedencia, string UUID, string idGuidComprobante)
        {
            try
            {
                foreach (var concepto in conceptos)
                {
                    Guid guid = Guid.NewGuid();
                    var conceptox = ConceptosExtension.MapingCFDIToModel(concepto, guid.ToString(), TipoProcedencia, UUID, idGuidComprobante);
                    // Each add and nested load is awaited before the next step, keeping the
                    // concept row ahead of its children.
                    await _conceptoService.addAsync(conceptox);

                    if (concepto.getImpuestoTrasladado().Count > 0)
                    {
                        var loadImpuestoTrasladado = new LoadConceptoImpuestoTrasladado(_conection, configuracion);
                        await loadImpuestoTrasladado.LoadCFDIToServiceAsync(concepto.getImpuestoTrasladado(), guid.ToString(), TipoProcedencia, UUID);
                    }

                    if (concepto.getImpuestoRetenido().Count > 0)
                    {
                        var loadImpuestoRetenido = new LoadConceptoImpuestoRetenido(_conection, configuracion);
                        await loadImpuestoRetenido.LoadCFDIToServiceAsync(concepto.getImpuestoRetenido(), guid.ToString(), TipoProcedencia, UUID);
                    }

                    if (concepto.getPorCuentaTerceros() != null)
                    {
                        var loadConceptoPorCuentaTercero = new LoadConceptoPorCuentaTercero(_conection, configuracion);
                        await loadConceptoPorCuentaTercero.LoadCFDIToServiceAsync(concepto.getPorCuentaTerceros(), TipoProcedencia, UUID, guid.ToString());
                    }

                    if (concepto.getACuentaTerceros() != null)
                    {
                        var loadConceptoPorCuentaTercero = new LoadACuentaTerceros(_conection, configuracion);
                        await loadConceptoPorCuentaTercero.LoadCFDIToServiceAsync(concepto.getACuentaTerceros(), TipoProcedencia, UUID, guid.ToString());
                    }

                    // Entered when the concept has a single property account or a non-empty
                    // account list. In both cases the loader receives getListaCuentaPredial().
                    // Because of short-circuiting, Count is read only when getCuentaPredial() is
                    // null.
                    if (concepto.getCuentaPredial() != null || concepto.getListaCuentaPredial().Count > 0)
                    {
                        var loadConceptoPorCuentaTercero = new LoadCuentaPredial(_conection, configuracion);
                        await loadConceptoPorCuentaTercero.LoadCFDIToServiceAsync(concepto.getListaCuentaPredial(), TipoProcedencia, UUID, guid.ToString());
                    }
                    if (concepto.getInstitucionesEducativasPrivadas() != null)
                    {
                        var loadInstitucionesEducativasPrivadas = new LoadInstitucionesEducativasPrivadas(_conection, configuracion);
                        await  loadInstitucionesEducativasPrivadas.LoadCFDIToServiceAsync(concepto.getInstitucionesEducativasPrivadas(), TipoProcedencia, UUID, guid.ToString());
                    }

                }
            }catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Eror en cargar Conceptos | "+ex.Message);

            }
        }
    }
}
