/*
 * Maps the issuer (emisor) of a CFDI into an Emisores model and stores it through an
 * IEmisorService. Both methods do a single map-then-add. The record is linked to its comprobante
 * by idGuidComprobante and tagged with the UUID and procedencia. Failures are logged and
 * swallowed.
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

namespace Negocio.src.Impl.CFDI.EmisorAdapter
{
    public class LoadEmisor
    {

        private IEmisorService _emisorService;

        private IDbConnection _conection;
        public LoadEmisor(IDbConnection connection, Configuracion configuracion,IEmisorService emisorService = null)
        {
            _conection = connection;
            // Without an injected service, an EmisorService is created on the supplied connection
            // and configuration.
            _emisorService = emisorService ?? new EmisorService(_conection, configuracion);
        }

        public void load(global::CFDI.src.EmpresaFiscal emisorCFDI, TipoProcedencia TipoProcedencia, string UUID, string idGuidComprobante)
        {
            try
            {
                Guid IdGuidEmisor = Guid.NewGuid();
                // Mapping happens inside the try, so a mapper failure is logged the same way as a
                // failed add and nothing is stored.
                Emisores emisor = EmisorExtension.MapingCFDIToModel(emisorCFDI, TipoProcedencia, UUID, idGuidComprobante);
                _emisorService.add(emisor);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en cargar los datos de los Emisores | " + ex.Message);
            }
        }

        public async Task loadAsync(global::CFDI.src.EmpresaFiscal emisorCFDI, TipoProcedencia TipoProcedencia, string UUID, string idGuidComprobante)
        {
            try
            {
                Guid IdGuidEmisor = Guid.NewGuid();
                Emisores emisor = EmisorExtension.MapingCFDIToModel(emisorCFDI, TipoProcedencia, UUID, idGuidComprobante);
                // The async path awaits the single add; an exception from it is still caught below
                // and is not seen by the caller.
                await _emisorService.addAsync(emisor);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en cargar los datos de los Emisores | " + ex.Message);
            }
        }
    }
}
