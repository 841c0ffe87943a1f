/*
 * Stores each charge of an other-charges block as its own row, giving every charge a new Guid and
 * linking it to its parent block through idOtrosCargos. The sync and async methods follow the same
 * steps. Both log any exception and return normally, so a caller cannot tell a partial load from a
 * complete one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using CFDI.src.Complementos.Aerolineas;
using Common.src.Entidades.AerolineasE;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Negocio.src.Contratos.AerolineasS;
using Negocio.src.Mapping.CFDIApi.AerolineaE;
using Negocio.src.Servicio.CFDI;
using Negocio.src.Servicio.CFDI.AerolineaService;
using Common.Loggin;
using Cargo = CFDI.src.Complementos.Aerolineas.Cargo;

namespace Negocio.src.Agregados.CFDI.AerolineaAdapter
{
    /// <summary>
    /// Stores each single charge of an other-charges block as its own row.
    /// </summary>
    public class LoadCargos
    {
        private IDbConnection _conection;
        private readonly Configuracion configuracion;
        private ICargosService _cargosService;

        public LoadCargos(IDbConnection connection, Configuracion configuracion, ICargosService cargosService = null)
        {
            _conection = connection;
            this.configuracion = configuracion;
            // When no service is injected, a default one is built on the same connection and
            // configuration.
            _cargosService = cargosService ?? new CargosService(_conection, configuracion);
        }

        /// <summary>
        /// idOtrosCargos is the parent row's identifier.
        /// </summary>
        internal void load(IList<Cargo> cargos, string UUID, TipoProcedencia TipoProcedencia,
            string idOtrosCargos)
        {
            try
            {
                // A null list throws here and goes to the catch. An empty list stores nothing.
                foreach (var cargo in cargos)
                {
                    // A new key for each charge, so two identical charges still become separate
                    // rows.
                    Guid guid = Guid.NewGuid();
                    var cargoEntidad = CargosExtension.MapingCFDIToModel(cargo, idOtrosCargos, UUID, TipoProcedencia, guid);
                    // A service passed to the constructor is kept.
                    _cargosService = _cargosService ?? new CargosService(_conection, configuracion);
                    _cargosService.add(cargoEntidad);
                }
            }
            catch (Exception ex)
            {
                // The error is not rethrown. If the third of five charges fails, the first two
                // stay stored and the last three are skipped.
                LoggerService.LogError(ex.Message);
            }
        }

        internal async Task loadAsync(IList<Cargo> cargos, string UUID, TipoProcedencia TipoProcedencia,
            string idOtrosCargos)
        {
            try
            {
                foreach (var cargo in cargos)
                {
                    Guid guid = Guid.NewGuid();
                    var cargoEntidad = CargosExtension.MapingCFDIToModel(cargo, idOtrosCargos, UUID, TipoProcedencia, guid);
                    _cargosService = _cargosService ?? new CargosService(_conection, configuracion);
                    // Awaited inside the loop, so charges are written one at a time in list order,
                    // and a failed write stops the ones after it.
                    await _cargosService.addAsync(cargoEntidad);
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError(ex.Message);
            }
        }
    }
}
