/*
 * Maps each address parsed from the foreign-trade complement of a CFDI into a
 * ComercioDestinatarioDomicilio model and hands it to a domicilio service, one item at a time. The
 * caller supplies the recipient's GUID, the procedencia and the voucher UUID, and the mapper
 * stamps them onto every record. Load and LoadAsync follow the same path, but the async one awaits
 * each add before it maps the next address. Exceptions are logged and not rethrown, so the caller
 * cannot tell from the call whether every address was added.
 */
using Common.src.Entidades.Comercio_Exterior;
using Common.src.Model.Comercio_Exterior;
using Common.src.Model.Configuraciones;
using Negocio.src.Contratos.Comercio_Exterior;
using Negocio.src.Mapping.CFDIApi.Comercio_Exterior;
using Negocio.src.Servicio.CFDI.Comercio_Exterior;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

using Common.src.Enum;
using Common.Loggin;

namespace Negocio.src.Agregados.CFDI.ComercioExteriorAdapter
{
    public class LoadComercioDestinatarioDomicilio
    {
        private IDbConnection _conection;
        private readonly Configuracion _configuracion;

        private IComercioDestinatarioDomicilioService _domicilioService;

        public LoadComercioDestinatarioDomicilio(IDbConnection connection, Configuracion configuracion,IComercioDestinatarioDomicilioService domicilioService = null)
        {
            this._conection = connection;
            this._configuracion = configuracion;
            // When no service is passed in, a ComercioDestinatarioDomicilioService is built on the
            // same connection and configuration; a caller can supply its own implementation
            // instead.
            this._domicilioService = domicilioService == null? new ComercioDestinatarioDomicilioService(connection, configuracion):domicilioService;
        }

        public void Load(List<global::CFDI.src.Complementos.Comercio_Exterior.Domicilio> domicilios,string IdGuidDestinatario, TipoProcedencia TipoProcedencia, string uuid)
        {
            string idGuidDomicilio ="";
            try
            {
                // The loop stops at the first failing item because the exception jumps to the
                // catch. Earlier addresses have already reached the service and later ones are
                // skipped. A null list throws at foreach and is logged the same way.
                foreach (var domicilio in domicilios)
                {
                    ComercioDestinatarioDomicilio comercioDomicilio = domicilio.MapingCFDIToModel(TipoProcedencia,IdGuidDestinatario,uuid);
                    _domicilioService.add(comercioDomicilio);
                }

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en cargar los datos de las descripciones especificas comercio exterior | " + ex.Message);
            }
        }


        public async Task LoadAsync(List<global::CFDI.src.Complementos.Comercio_Exterior.Domicilio> domicilios,string IdGuidDestinatario, TipoProcedencia TipoProcedencia, string uuid)
        {
            string idGuidDomicilio = "";
            try
            {
                foreach (var domicilio in domicilios)
                {
                    ComercioDestinatarioDomicilio comercioDomicilio = domicilio.MapingCFDIToModel(TipoProcedencia, IdGuidDestinatario, uuid);
                    // Awaiting inside the loop keeps the adds sequential and in list order on the
                    // shared connection.
                    await _domicilioService.addAsync(comercioDomicilio);
                }

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en cargar los datos de las descripciones especificas comercio exterior | " + ex.Message);
            }
        }
    }
}
