/*
 * Stores the disabilities (incapacidades) of one payroll complement. Each CFDI Incapacidad is
 * mapped to a model tied to the payroll's id, the CFDI UUID and the source type. It is then
 * written through an IncapacidadesService built for that item. The sync and async methods follow
 * the same path, and both log any exception and return normally, so the caller never sees a
 * failure.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using CFDI.src.Complementos.Nomina;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Model.Nomina._1_2;
using Negocio.Servicio.NominaService.Nomina12;
using Negocio.src.Contratos.Nomina.Nomina12;
using Negocio.src.Impl;
using Negocio.src.Mappers.CFDIApi.Nomina12;


namespace Negocio.src.Impl.CFDI.Nomina12Adapter
{

    public class LoadIncapacidades
    {
        private IDbConnection _conection;
        private readonly Configuracion configuracion;
        private IIncapacidadesService _incapacidadesService;
        /// <summary>
        /// The connection and configuration are kept so that each load call can build its per-item
        /// services on the same connection.
        /// </summary>
        public LoadIncapacidades(IDbConnection connection, Configuracion configuracion, IIncapacidadesService incapacidadesService = null)
        {
            _conection = connection;
            this.configuracion = configuracion;
            _incapacidadesService = incapacidadesService ?? new IncapacidadesService(_conection, configuracion);
        }

        public void load(List<Incapacidad> incapacidades, string IdGuidNomina, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                // A null list throws on enumeration and ends in the catch below, while an empty
                // list writes nothing. An exception on one item stops the loop, and the items
                // added before it stay written.
                foreach (var incapacidadCFDI in incapacidades)
                {
                    // No new Guid is made here, so each disability is linked only to IdGuidNomina
                    // and every disability of one payroll shares that parent id.
                    var incapacidad = Negocio.src.Mappers.CFDIApi.Nomina12.IncapacidadExtension.MapingCFDIToModel(incapacidadCFDI, UUID, TipoProcedencia, IdGuidNomina);

                    var incapacidadService = new Negocio.Servicio.NominaService.Nomina12.IncapacidadesService(_conection, configuracion);
                    incapacidadService.add(incapacidad);
                }
            }
            catch (Exception e)
            {
                // The error is logged with the LOG_INFO type and not rethrown.
                LoggerService.LogError("Error en cargar los datos de incapacidades V12 | " + e.Message, TipoLog.LOG_INFO);
            }
        }

        public async Task loadAsync(List<Incapacidad> incapacidades, string IdGuidNomina, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                foreach (var incapacidadCFDI in incapacidades)
                {
                    var incapacidad = Negocio.src.Mappers.CFDIApi.Nomina12.IncapacidadExtension.MapingCFDIToModel(incapacidadCFDI, UUID, TipoProcedencia, IdGuidNomina);

                    var incapacidadService = new IncapacidadesService(_conection, configuracion);
                    // Each add is awaited before the next item is mapped, so writes on the shared
                    // connection happen one at a time.
                    await incapacidadService.addAsync(incapacidad);
                }
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en cargar los datos de incapacidades V12 | " + e.Message, TipoLog.LOG_INFO);
            }
        }
    }
}
