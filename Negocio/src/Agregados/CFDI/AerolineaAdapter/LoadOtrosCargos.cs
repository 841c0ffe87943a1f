/*
 * Stores an other-charges block as one row under its airline row, then passes the block's list of
 * charges to LoadCargos on the same connection and configuration. The block's row is written
 * before its charges, which carry the block's new Guid as their parent key. Both methods log
 * exceptions instead of rethrowing them, so a caller sees normal completion even after a failure.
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

namespace Negocio.src.Agregados.CFDI.AerolineaAdapter
{
    /// <summary>
    /// Stores the other-charges block and then its list of charges.
    /// </summary>
    public class LoadOtrosCargos
    {
        private IDbConnection _conection;
        private readonly Configuracion configuracion;
        private IOtrosCargosService _otrosCargosService;

        public LoadOtrosCargos(IDbConnection connection, Configuracion configuracion, IOtrosCargosService otrosCargosService = null)
        {
            _conection = connection;
            this.configuracion = configuracion;
            // A default service is built only when none is injected.
            _otrosCargosService = otrosCargosService ?? new OtrosCargosService(_conection, configuracion);
        }
        /// <summary>
        /// idAerolinea is the identifier of the airline row this block belongs to.
        /// </summary>
        internal void load(OtrosCargos otroCargo, string UUID, TipoProcedencia TipoProcedencia, string idAerolinea)
        {
            try
            {
                // Generated before mapping, so the same value is stored on the block's row and
                // handed to its charges.
                Guid guid = Guid.NewGuid();
                var otroCargoEntidad = OtrosCargosExtension.MapingCFDIToModel(otroCargo, idAerolinea, UUID, TipoProcedencia, guid);
                // A service passed to the constructor is kept.
                _otrosCargosService = _otrosCargosService ?? new OtrosCargosService(_conection, configuracion);
            
                // If this write throws, the catch is reached before any charge is loaded, so no
                // charges are stored for this block.
                _otrosCargosService.add(otroCargoEntidad);
                // A block with no charge list skips LoadCargos entirely. An empty list still
                // reaches it and stores nothing.
                var cargos = otroCargo?.Cargos;
                // The block's own identifier becomes the parent key of each charge.
                if (cargos != null)
                {
                    LoadCargos loadCargos = new LoadCargos(_conection, configuracion);
                    loadCargos.load(cargos, UUID, TipoProcedencia, guid.ToString());
                }
            }
            catch (Exception ex)
            {
                // Failures inside LoadCargos' loop are logged there and do not arrive here. This
                // catch sees the mapping and this block's own write.
                LoggerService.LogError(ex.Message);
            }
        }

        internal async Task loadAsync(OtrosCargos otroCargo, string UUID, TipoProcedencia TipoProcedencia, string idAerolinea)
        {
            try
            {
                Guid guid = Guid.NewGuid();
                var otroCargoEntidad = OtrosCargosExtension.MapingCFDIToModel(otroCargo, idAerolinea, UUID, TipoProcedencia, guid);
                _otrosCargosService = _otrosCargosService ?? new OtrosCargosService(_conection, configuracion);
            
                await _otrosCargosService.addAsync(otroCargoEntidad);
                var cargos = otroCargo?.Cargos;
                if (cargos != null)
                {
                    LoadCargos loadCargos = new LoadCargos(_conection, configuracion);
                    // Awaited only after the block's write completes, keeping the same
                    // parent-before-children order as the sync path.
                    await loadCargos.loadAsync(cargos, UUID, TipoProcedencia, guid.ToString());
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError(ex.Message);
            }
        }
    }
}
