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

        public LoadCargos(IDbConnection connection, Configuracion configuracion, ICargosService leyendaService = null)
        {
            _conection = connection;
            this.configuracion = configuracion;
            _cargosService = leyendaService ?? new CargosService(_conection, configuracion);
        }

        /// <summary>
        /// The parameter name is misleading; the list holds charges, and idOtrosCargos is the
        /// parent row's identifier.
        /// </summary>
        internal void load(IList<Cargo> aerolineaCFDI, string UUID, TipoProcedencia TipoProcedencia,
            string idOtrosCargos)
        {
            try
            {
                foreach (var cargo in aerolineaCFDI)
                {
                    Guid guid = Guid.NewGuid();
                    var leyenda_ = CargosExtension.MapingCFDIToModel(cargo, idOtrosCargos, UUID, TipoProcedencia, guid);
                    // A service passed to the constructor is kept.
                    _cargosService = _cargosService ?? new CargosService(_conection, configuracion);
                    _cargosService.add(leyenda_);
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError(ex.Message);
            }
        }

        internal async Task loadAsync(IList<Cargo> aerolineaCFDI, string UUID, TipoProcedencia TipoProcedencia,
            string idOtrosCargos)
        {
            try
            {
                foreach (var cargo in aerolineaCFDI)
                {
                    Guid guid = Guid.NewGuid();
                    var leyenda_ = CargosExtension.MapingCFDIToModel(cargo, idOtrosCargos, UUID, TipoProcedencia, guid);
                    _cargosService = _cargosService ?? new CargosService(_conection, configuracion);
                    await _cargosService.addAsync(leyenda_);
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError(ex.Message);
            }
        }
    }
}
