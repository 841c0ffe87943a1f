/*
 * Turns the emitter section of a CFDI foreign-trade complement into a ComercioEmisores model and
 * passes it to an emitter service. Each call gives the record a freshly generated GUID and links
 * it to its parent foreign-trade record through IdGuidComercioExterior, together with the
 * procedencia and the UUID. The sync and async methods differ only in whether the add is awaited.
 * Any exception is logged and swallowed, so a failed load gives no signal to the caller.
 */
using Common.src.Entidades.Comercio_Exterior;
using Common.src.Model.Comercio_Exterior;
using Common.src.Model.Configuraciones;
using Negocio.src.Contratos.Comercio_Exterior;
using Negocio.src.Mapping.CFDIApi.Comercio_Exterior;
using Negocio.src.Servicio.CFDI.Comercio_Exterior;
using System;
using System.Data;
using System.Threading.Tasks;

using Common.src.Enum;
using Common.Loggin;

namespace Negocio.src.Agregados.CFDI.ComercioExteriorAdapter
{
    public class LoadComercioEmisor
    {
        private IDbConnection _conection;
        private readonly Configuracion _configuracion;
        private IComercioEmisorService _comercioEmisorService;

        public LoadComercioEmisor(IDbConnection connection,Configuracion configuracion,IComercioEmisorService comercioEmisorService = null)
        {
            this._conection = connection;
            this._configuracion = configuracion;
            // With a null service argument, a ComercioEmisorService is created from the same
            // connection and configuration.
            this._comercioEmisorService = comercioEmisorService == null? new ComercioEmisorService(connection,configuracion):comercioEmisorService;
        }

        public void Load(global::CFDI.src.Complementos.Comercio_Exterior.ComercioEmisor emisor, string IdGuidComercioExterior, TipoProcedencia TipoProcedencia, string UUID)
        {
            String idGuidComercioEmisor = "";
            try
            {
                // A new GUID on every call means that loading the same emitter twice produces two
                // models with different ids. The id is not returned, so it is known only inside
                // the mapped model.
                Guid guid = Guid.NewGuid();
                idGuidComercioEmisor = guid.ToString();
                // The arguments go to the mapper as UUID, then IdGuidComercioExterior, then the
                // new id, which is not the order of this method's own parameters. The extension's
                // signature decides which value lands where.
                ComercioEmisores comercioEmisor = emisor.MapingCFDIToModel(TipoProcedencia, UUID, IdGuidComercioExterior, idGuidComercioEmisor);
                _comercioEmisorService.add(comercioEmisor);

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en cargar los datos del emisor  comercio exterior| " + ex.Message);
            }

        }


        public async Task LoadAsync(global::CFDI.src.Complementos.Comercio_Exterior.ComercioEmisor emisor, string IdGuidComercioExterior, TipoProcedencia TipoProcedencia, string UUID)
        {
            string idGuidComercioEmisor = "";
            try
            {
                Guid guid = Guid.NewGuid();
                idGuidComercioEmisor = guid.ToString();
                ComercioEmisores comercioEmisor = emisor.MapingCFDIToModel(TipoProcedencia, UUID,IdGuidComercioExterior,idGuidComercioEmisor);
                // A failure in addAsync surfaces through the await and ends in the catch below.
                await _comercioEmisorService.addAsync(comercioEmisor);

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en cargar los datos del emisor  comercio exterior| " + ex.Message);
            }
        }
    }
}
