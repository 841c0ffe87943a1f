/*
 * Stores the withheld taxes (retenidos) of a concept's por cuenta de terceros section. Each tax in
 * the list is mapped with the parent section id, the UUID and the procedencia, then passed to the
 * retained-tax service one at a time. LoadConceptoPorCuentaTercero calls this loader after storing
 * the parent and passes that parent's GUID. Errors are logged, not rethrown.
 */
using AutoMapper;
using Common.src.Entidades;
using Common.src.Model.Configuraciones;
using Negocio.src.Contratos;
using Negocio.src.Mapping.CFDIApi;
using Negocio.src.Servicio.CFDI.Comprobante.ConceptoCuentasPorPagar;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using Common.src.Model;
using Common.src.Enum;
using Common.Loggin;

namespace Negocio.src.Agregados.CFDI.ConceptosAdapter.PorCuentasTerceroAdapter
{
    public class LoadConceptoPorCuentaTerceroRetenido
    {
        private IDbConnection _conection;
        private readonly Configuracion configuracion;
        private IConceptoPorCuentaTerceroRetenidoService _conceptoPorCuentaTerceroRetenidoService;

        public LoadConceptoPorCuentaTerceroRetenido(IDbConnection connection,Configuracion configuracion, IConceptoPorCuentaTerceroRetenidoService impuestoRetenidoServic = null)
        {
            _conection = connection;
            this.configuracion = configuracion;
            // With no service argument, a ConceptoPorCuentaTerceroRetenidoService is built on the
            // same connection and configuration.
            this._conceptoPorCuentaTerceroRetenidoService = impuestoRetenidoServic == null ? new ConceptoPorCuentaTerceroRetenidoService(_conection,configuracion) : impuestoRetenidoServic;
        }
        /// <summary>
        /// Metodo que carga los datos retenidos del cuenta a cuenta de terceros
        /// </summary>
        /// <param name="impuestos">Representa la lista de los impuestos retenidos que tiene el comprobante</param>
        /// <param name="IdPorCuentaTercero">Representa el id del comprobante por cuentas de terceros </param>
        /// <param name="TipoProcedencia">Representa el tipo de precedencia del comprobante</param>
        /// <param name="UUID">Representa la clave uuid del comprobante</param>
        public void LoadCFDIToService(List<global::CFDI.src.Impuesto> impuestos, string IdPorCuentaTercero, TipoProcedencia TipoProcedencia,string UUID)
        {
            try
            {
                // Items are processed in list order. An exception on one item stops the loop:
                // earlier items have already reached the service and later ones are skipped. A
                // null list throws at foreach and is logged.
                foreach (var impuestoRetenidox in impuestos)
                {
                    // The mapper is called in its static form, and its argument order is parent
                    // id, UUID, procedencia, which differs from this method's parameter order.
                    PorCuentaTerceroRetenido impuestoRetenido = ConceptoPorCuentasTerceroRetenidoExtension.MapingCFDIToModel(impuestoRetenidox, IdPorCuentaTercero,UUID,TipoProcedencia);
                    _conceptoPorCuentaTerceroRetenidoService.add(impuestoRetenido);
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en cargar los datos de los impuestos retenidos | " + ex.Message);
            }
        }


        public async Task LoadCFDIToServiceAsync(List<global::CFDI.src.Impuesto> impuestos, string IdPorCuentaTercero, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                foreach (var impuestoRetenidox in impuestos)
                {
                    PorCuentaTerceroRetenido impuestoRetenido = ConceptoPorCuentasTerceroRetenidoExtension.MapingCFDIToModel(impuestoRetenidox, IdPorCuentaTercero,UUID,TipoProcedencia);
                    // Each add is awaited before the next item is mapped, so the inserts never
                    // overlap on the shared connection.
                    await _conceptoPorCuentaTerceroRetenidoService.addAsync(impuestoRetenido);
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en cargar los datos de los impuestos retenidos | " + ex.Message);
            }
        }
    }
}
