
/*
 * Maps a parsed CFDI Comprobante to its storage model and saves it through an IComprobanteService,
 * with a blocking and an awaited form. Both forms catch any failure, log its message and return
 * normally.
 */
using Negocio.src.Mappers.CFDIApi;
using Negocio.Servicio;
using System;
using Common.Loggin;
using System.Data;
using Negocio.src.Contratos;
using Common.src.Contratos;
using System.Threading.Tasks;
using Common.src.Model.Configuraciones;
using Common.src.Enum;
using Common.Contratos;

namespace Negocio.src.Applications.CFDI.ComprobanteAdapter
{
    public class LoadComprobante
    {
        private IDbConnection _conection;

        private IComprobanteService _comprobanteService;

        public LoadComprobante(IDbConnection connection, Configuracion configuracion, ComprobanteService comprobanteService = null)
        {
            _conection = connection;
            // A supplied service replaces the default ComprobanteService, which is otherwise built
            // over the same connection and configuration.
            _comprobanteService = comprobanteService == null ? new ComprobanteService(connection: _conection, configuracion) : comprobanteService;
        }
        
        public void load(global::CFDI.src.Comprobante comprobanteCFDI,TipoProcedencia TipoProcedencia,string idGuidComprobante)
        {
            try
            {
                // TipoProcedencia and the caller's GUID are passed into the mapping, so the model
                // records its origin and that identifier.
                var comprobanteModel = comprobanteCFDI.MapingCFDIToModel(TipoProcedencia,idGuidComprobante);

                _comprobanteService.add(comprobanteModel);
            }
            catch (Exception ex)
            {
                // Only the message is logged and nothing is rethrown, so a caller cannot tell from
                // this method whether the row was saved.
                LoggerService.LogError("Error en cargar los datos de Commprobantes | "+ex.Message);
            }
        }
        
        public async Task loadAsync(global::CFDI.src.Comprobante comprobanteCFDI,TipoProcedencia TipoProcedencia,string idGuidComprobante)
        {
            try
            {
                var comprobanteModel = comprobanteCFDI.MapingCFDIToModel(TipoProcedencia, idGuidComprobante);
                // Awaiting inside the try means a failed addAsync is caught and logged just like
                // the synchronous case.
                await _comprobanteService.addAsync(comprobanteModel);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en cargar los datos de Commprobantes | " + ex.Message);
            }
        }

    }
}
