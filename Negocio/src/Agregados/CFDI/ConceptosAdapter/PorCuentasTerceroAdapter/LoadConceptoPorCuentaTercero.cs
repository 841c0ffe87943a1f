/*
 * Stores the por cuenta de terceros section of a CFDI concept and then its two tax lists. A new
 * GUID is made for the section and passed to the mapper along with the concept GUID, the UUID and
 * the procedencia. The same GUID is then handed as the parent id to
 * LoadConceptoPorCuentaTerceroTrasladado and LoadConceptoPorCuentaTerceroRetenido, which store the
 * transferred and withheld taxes under it. The parent is added first, so the child loaders run
 * only after the parent's add has returned. A child logs its own failures, so one failing list
 * does not stop the other.
 */
using AutoMapper;
using Common.src.Entidades;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Negocio.src.Contratos;
using Negocio.src.Mapping.CFDIApi;
using Negocio.src.Servicio.CFDI.Comprobante.ConceptoCuentasPorPagar;
using System;
using System.Data;
using System.Threading.Tasks;
using Common.src.Enum;
using Common.Loggin;

namespace Negocio.src.Agregados.CFDI.ConceptosAdapter.PorCuentasTerceroAdapter
{
    public class LoadConceptoPorCuentaTercero
    {
        private IDbConnection _conection;
        private readonly Configuracion configuracion;
        private IConceptoPorCuentaTerceroService _conceptoPorCuentaTerceroService;

        public LoadConceptoPorCuentaTercero(IDbConnection connection,Configuracion configuracion, IConceptoPorCuentaTerceroService conceptoPorCuentaTerceroService = null)
        {
            _conection = connection;
            this.configuracion = configuracion;
            // A ConceptoPorCuentaTerceroService on the same connection and configuration is used
            // when none is passed in.
            this._conceptoPorCuentaTerceroService = conceptoPorCuentaTerceroService == null ? new ConceptoPorCuentaTerceroService(_conection,configuracion) : conceptoPorCuentaTerceroService;
        }

        /// <summary>
        /// Metodo que carga el apartado por cuenta de terceros del concepto
        /// </summary>
        public void LoadCFDIToService(global::CFDI.src.PorCuentadeTerceros porCuentadeTerceros, TipoProcedencia TipoProcedencia, string UUID, string idGuidConcepto)
        {

            try
            {
                if (porCuentadeTerceros != null)
                {
                    // One GUID feeds both the mapper and the children's parent id, so the section
                    // and its taxes share a single value.
                    Guid guid = Guid.NewGuid();
                   
                    PorCuentaTercero impuesto = porCuentadeTerceros.MapingCFDIToModel(idGuidConcepto, UUID,TipoProcedencia,guid);
                    _conceptoPorCuentaTerceroService.add(impuesto);
                    // A child loader is created only when its list has items. If getTrasladados
                    // returned null, Count would throw and the catch below would log it, and the
                    // withheld taxes would then be skipped.
                    if (porCuentadeTerceros.getTrasladados().Count > 0)
                    {
                        LoadConceptoPorCuentaTerceroTrasladado loadTraslasdado = new LoadConceptoPorCuentaTerceroTrasladado(_conection,configuracion);
                        // The sync path passes the GUID in the lowercase form that Guid.ToString
                        // produces.
                        loadTraslasdado.LoadCFDIToService(porCuentadeTerceros.getTrasladados(), guid.ToString(), TipoProcedencia, UUID);
                    }
                    if (porCuentadeTerceros.getRetenidos().Count > 0)
                    {
                        LoadConceptoPorCuentaTerceroRetenido loadRetenido = new LoadConceptoPorCuentaTerceroRetenido(_conection,configuracion);
                        // The withheld taxes are loaded after the transferred ones, under the same
                        // parent id.
                        loadRetenido.LoadCFDIToService(porCuentadeTerceros.getRetenidos(), guid.ToString(), TipoProcedencia, UUID);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Eror en cargar Impuestos | " + ex.Message);
            }

        }

        public async Task LoadCFDIToServiceAsync(global::CFDI.src.PorCuentadeTerceros porCuentadeTerceros, TipoProcedencia TipoProcedencia, string UUID, string idGuidConcepto)
        {

            try
            {
                if (porCuentadeTerceros != null)
                {
                    Guid guid = Guid.NewGuid();

                    PorCuentaTercero impuesto = porCuentadeTerceros.MapingCFDIToModel(idGuidConcepto, UUID, TipoProcedencia, guid);
                    // Awaiting the parent add before creating the children keeps the same
                    // parent-then-children order as the sync path.
                    await _conceptoPorCuentaTerceroService.addAsync(impuesto);
                    if (porCuentadeTerceros.getTrasladados().Count > 0)
                    {
                        LoadConceptoPorCuentaTerceroTrasladado loadTraslasdado = new LoadConceptoPorCuentaTerceroTrasladado(_conection,configuracion);
                        // The async path upper-cases the parent id before passing it on, whereas
                        // the sync path passes the lowercase form.
                        await loadTraslasdado.LoadCFDIToServiceAsync(porCuentadeTerceros.getTrasladados(), guid.ToString().ToUpper(), TipoProcedencia, UUID);
                    }
                    if (porCuentadeTerceros.getRetenidos().Count > 0)
                    {
                        LoadConceptoPorCuentaTerceroRetenido loadRetenido = new LoadConceptoPorCuentaTerceroRetenido(_conection,configuracion);
                        await loadRetenido.LoadCFDIToServiceAsync(porCuentadeTerceros.getRetenidos(), guid.ToString().ToUpper(), TipoProcedencia, UUID);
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
