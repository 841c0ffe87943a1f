/*
 * Maps the transferred-tax lines of a CFDI tax summary into ImpuestosTrasladados entities and
 * saves each through an IImpuestoTrasladadoService. IdGuidImpuesto, supplied by LoadImpuesto, is
 * written onto each row as the parent key, alongside the UUID and procedencia. The sync and async
 * methods differ only in whether each add is awaited.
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
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Impl.CFDI.ImpuestosAdapter
{
    public class LoadImpuestoTrasladado
    {
        private IImpuestoTrasladadoService _impuestoTrasladadoService;

        private IDbConnection _conection;
        public LoadImpuestoTrasladado(System.Data.IDbConnection connection, Configuracion configuracion,IImpuestoTrasladadoService impuestoTrasladadoService = null)
        {
            _conection = connection;
            // The configuration is used only here, to build the default ImpuestoTrasladadoService
            // when none is injected.
            _impuestoTrasladadoService = impuestoTrasladadoService ?? new ImpuestoTrasladadoService(_conection, configuracion);
        }

        public void LoadCFDIToService(List< global::CFDI.src.Impuesto> impuestos, string IdGuidImpuesto, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                foreach (var impuestoTrasladadox in impuestos)
                {
                    ImpuestosTrasladados impuestoTrasladado = ImpuestoTrasladadoExtension.MapingCFDIToModel(impuestoTrasladadox, UUID,
                        TipoProcedencia, IdGuidImpuesto);
                    _impuestoTrasladadoService.add(impuestoTrasladado);
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the loop with earlier rows kept; it is logged by message and
                // not rethrown, so LoadImpuesto carries on to the withheld taxes.
                LoggerService.LogError("Error en cargar los datos de los impuestos trasladados | " + ex.Message);
            }
        }

        public async Task LoadCFDIToServiceAsync(List<global::CFDI.src.Impuesto> impuestos, string IdGuidImpuesto, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                foreach (var impuestoTrasladadox in impuestos)
                {
                    ImpuestosTrasladados impuestoTrasladado = ImpuestoTrasladadoExtension.MapingCFDIToModel(impuestoTrasladadox, UUID, TipoProcedencia, IdGuidImpuesto);
                    // Sequential awaits keep only one add in flight at a time, in list order.
                    await _impuestoTrasladadoService.addAsync(impuestoTrasladado);
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en cargar los datos de los impuestos trasladados | " + ex.Message);

            }
        }
    }
}
