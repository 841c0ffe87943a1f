/*
 * Maps an airline complement read from a CFDI into an entity and stores it through an airline
 * service. It then passes any other charges to a LoadOtrosCargos loader. The airline entity and
 * the other-charges rows are tied together by one GUID generated per call. The blocking and async
 * paths take the same steps in the same order, and both log and rethrow any failure.
 */
using CFDI.src.Complementos.Aerolineas;
using Common.src.Entidades.AerolineasE;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Negocio.src.Contratos.AerolineasS;
using Negocio.src.Mapping.CFDIApi.AerolineaE;
using Negocio.src.Servicio.CFDI;
using Negocio.src.Servicio.CFDI.AerolineaService;
using System;
using System.Data;
using System.Threading.Tasks;
using Common.Loggin;
using Aerolinea = CFDI.src.Complementos.Aerolineas.Aerolinea;

namespace Negocio.src.Agregados.CFDI.AerolineaAdapter
{
    public class LoadAerolinea
    {
        private IDbConnection _conection;
        private readonly Configuracion configuracion;
        private IAerolineasService _aerolineaService;

        public LoadAerolinea(System.Data.IDbConnection connection, Configuracion configuracion, IAerolineasService aerolineaService = null)
        {
            _conection = connection;
            this.configuracion = configuracion;
            // With no injected service, one is built on the same connection and configuration, so
            // the airline row and the other charges use one connection.
            _aerolineaService = aerolineaService ?? new AerolineasService(_conection, configuracion);
        }

        /// <summary>
        /// Does nothing when aerolineaCFDI is null, so callers may pass an absent complement
        /// without checking it first.
        /// </summary>
        internal void load(Aerolinea aerolineaCFDI, string UUID, TipoProcedencia TipoProcedencia)
        {
            try
            {
                if (aerolineaCFDI != null)
                {
                    // The same GUID goes to the mapper and, as a string, to the other-charges
                    // loader, so both sets of rows carry one shared value.
                    Guid guid = Guid.NewGuid();
                    var aerolineaEntidad = AerolineaExtension.MapingCFDIToModel(aerolineaCFDI, UUID, TipoProcedencia, guid);
                    // Falls back to a default service only when none is set, so an injected
                    // service is the one used here.
                    _aerolineaService = _aerolineaService ?? new AerolineasService(_conection, configuracion);
                    // The airline row is added before the other charges, so if this add throws, no
                    // other charges are stored.
                    _aerolineaService.add(aerolineaEntidad);
                    var otroCargo = aerolineaCFDI?.OtrosCargos;
                    if (otroCargo != null)
                    {
                        // A new child loader is built on each call, sharing this instance's
                        // connection and configuration rather than its service.
                        LoadOtrosCargos loadOtrosCargos = new LoadOtrosCargos(_conection, configuracion);
                        loadOtrosCargos.load(otroCargo, UUID, TipoProcedencia, guid.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError(ex.Message);
                // Only the message is logged, and a bare throw rethrows with the original stack
                // trace, so callers still see the failure.
                throw;
            }
        }

        /// <summary>
        /// Awaits each add in turn, so the other charges start only after the airline row's add has
        /// completed.
        /// </summary>
        internal async Task loadAsync(Aerolinea aerolineaCFDI, string UUID, TipoProcedencia TipoProcedencia)
        {
            try
            {
                if (aerolineaCFDI != null)
                {
                    Guid guid = Guid.NewGuid();
                    var aerolineaEntidad = AerolineaExtension.MapingCFDIToModel(aerolineaCFDI, UUID, TipoProcedencia, guid);
                    _aerolineaService = _aerolineaService ?? new AerolineasService(_conection, configuracion);
                    await _aerolineaService.addAsync(aerolineaEntidad);
                    var otroCargo = aerolineaCFDI?.OtrosCargos;
                    if (otroCargo != null)
                    {
                        LoadOtrosCargos loadOtrosCargos = new LoadOtrosCargos(_conection, configuracion);
                        await loadOtrosCargos.loadAsync(otroCargo, UUID, TipoProcedencia, guid.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError(ex.Message);
                throw;
            }
        }
    }
}
