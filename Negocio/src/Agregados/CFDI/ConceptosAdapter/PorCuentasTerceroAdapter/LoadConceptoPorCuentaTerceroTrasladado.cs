/*
 * Stores the transferred taxes (trasladados) of a concept's por cuenta de terceros section. Each
 * tax is mapped with the parent section id, the UUID and the procedencia, then added through the
 * transferred-tax service in list order. LoadConceptoPorCuentaTercero calls it with the parent's
 * GUID after storing the parent. Failures are logged, not rethrown.
 */
using Negocio.src.Contratos;
using Negocio.src.Mapping.CFDIApi;
using Negocio.src.Servicio.CFDI.Comprobante.ConceptoCuentasPorPagar;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using Common.src.Model.Configuraciones;
using Common.src.Model;
using Common.src.Entidades;
using Common.src.Enum;
using Common.Loggin;

namespace Negocio.src.Agregados.CFDI.ConceptosAdapter.PorCuentasTerceroAdapter
{
    public class LoadConceptoPorCuentaTerceroTrasladado
    {
        private IDbConnection _conection;
        private IConceptoPorCuentaTerceroTrasladadoService _conceptoPorCuentaTerceroTrasladadoService;

        public LoadConceptoPorCuentaTerceroTrasladado(IDbConnection connection,Configuracion configuracion,IConceptoPorCuentaTerceroTrasladadoService conceptoPorCuentaTerceroTrasladadoService =null)
        {
            _conection = connection;
            // The Configuracion is used only to build the default service and is not kept in a
            // field, unlike in the sibling loaders.
            this._conceptoPorCuentaTerceroTrasladadoService = conceptoPorCuentaTerceroTrasladadoService == null ? new ConceptoPorCuentaTerceroTrasladadoService(_conection,configuracion) : conceptoPorCuentaTerceroTrasladadoService;
        }

        /// <summary>
        /// Metodo que carga los impuestos trasaldados del apartado de por cuenta de terceros del concepto
        /// </summary>
        public void LoadCFDIToService(List<global::CFDI.src.Impuesto> impuestos, string IdPorCuentaTercero, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {

                // The first failing item ends the loop through the catch, so later taxes are
                // skipped. A null list fails at foreach and is logged.
                foreach (var impuestoTrasladadox in impuestos)
                {
                    // Parent id, UUID and procedencia reach the static mapper in that order, which
                    // differs from this method's parameter order.
                    PorCuentaTerceroTrasladado impuestoTrasladado = ConceptoPorCuentasTerceroTrasladadoExtension.MapingCFDIToModel(impuestoTrasladadox, IdPorCuentaTercero, UUID,TipoProcedencia);
                    _conceptoPorCuentaTerceroTrasladadoService.add(impuestoTrasladado);
                }

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en cargar los datos de los impuestos trasladados | " + ex.Message);
            }
        }


        public async Task LoadCFDIToServiceAsync(List<global::CFDI.src.Impuesto> impuestos, string IdPorCuentaTercero, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {

                foreach (var impuestoTrasladadox in impuestos)
                {
                    PorCuentaTerceroTrasladado impuestoTrasladado = ConceptoPorCuentasTerceroTrasladadoExtension.MapingCFDIToModel(impuestoTrasladadox, IdPorCuentaTercero, UUID,TipoProcedencia);
                    // Awaiting each add keeps the inserts sequential and in list order.
                    await _conceptoPorCuentaTerceroTrasladadoService.addAsync(impuestoTrasladado);
                }

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en cargar los datos de los impuestos trasladados | " + ex.Message);
            }
        }
    }
}
