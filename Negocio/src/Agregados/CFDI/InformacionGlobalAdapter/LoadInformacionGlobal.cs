/*
 * Maps the global-information node of a CFDI voucher into the
 * Common.src.Entidades.InformacionGlobal entity and passes it to the service. The entity is tagged
 * with the procedencia, the UUID and the voucher's GUID. The parameter emisorCFDI carries that
 * node. Null input adds nothing, and errors are logged and swallowed.
 */
using AutoMapper;
using CFDI;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Negocio.src.Contratos;
using Negocio.src.Mapping.CFDIApi;
using Negocio.src.Servicio.CFDI.Comprobante;
using System;
using System.Data;
using System.Threading.Tasks;
using Common.Loggin;

namespace Negocio.src.Agregados.CFDI.InformacionGlobalAdapter
{
    public class LoadInformacionGlobal
    {
        private IDbConnection _conection;
        private IInformacionGlobalService _globalService;

        public LoadInformacionGlobal(IDbConnection connection, Configuracion configuracion, IInformacionGlobalService globalService = null)
        {
            this._conection = connection;
            // If no service is supplied, an InformacionGlobalService is created from the
            // connection and configuration, and the configuration is not stored.
            this._globalService = globalService == null ? new InformacionGlobalService(_conection, configuracion) : globalService;
        }

        public void load(global::CFDI.InformacionGlobal emisorCFDI, TipoProcedencia TipoProcedencia,string UUID ,string idGuidComprobante)
        {
            try
            {
                if (emisorCFDI != null)
                {
                    Guid guid = Guid.NewGuid();
                    // The fully qualified names separate the parsed CFDI.InformacionGlobal input
                    // from the entity of the same name, since both namespaces are imported.
                    Common.src.Entidades.InformacionGlobal emisor = emisorCFDI.MapingCFDIToModel(TipoProcedencia, UUID , idGuidComprobante);
                    _globalService.add(emisor);
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en cargar los datos de Informacion Global | " + ex.Message);
            }
        }
        public async Task loadAsync(global::CFDI.InformacionGlobal emisorCFDI, TipoProcedencia TipoProcedencia, string UUID, string idGuidComprobante)
        {
            try
            {
                if (emisorCFDI != null)
                {
                    Guid guidx = Guid.NewGuid();
                    Common.src.Entidades.InformacionGlobal emisor = emisorCFDI.MapingCFDIToModel(TipoProcedencia, UUID, idGuidComprobante);
                    // A failure in addAsync is rethrown at the await and ends in the catch below.
                    await _globalService.addAsync(emisor);
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en cargar los datos de Infromacion Global | " + ex.Message);
            }
        }
    }
}
