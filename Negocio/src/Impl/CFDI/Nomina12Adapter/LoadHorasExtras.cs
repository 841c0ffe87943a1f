/*
 * Stores the overtime entries of a payroll perception. Each HoraExtra item is mapped to a
 * HorasExtra model tied to the perception through IdGuidPercepcion and to the document through the
 * UUID, then added through the overtime service in list order. No child records are created and no
 * GUID is generated here; the parent id comes from the caller.
 */
using AccesoDatos.Entities.Nomina.Nomina12;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Model.Nomina._1_2;
using Negocio.src.Contratos.Nomina.Nomina12;
using Negocio.src.Mappers.CFDIApi.Nomina12;
using Negocio.Servicio.NominaService.Nomina12;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Impl.CFDI.Nomina12Adapter
{
    public class LoadHorasExtras
    {
        private IDbConnection _conection;
        private IHorasExtraService _horasExtraService;

        /// <summary>
        /// When no overtime service is injected, a HorasExtraService is built over the given
        /// connection and configuration.
        /// </summary>
        public LoadHorasExtras(IDbConnection connection, Configuracion configuracion, IHorasExtraService horaExtraService = null)
        {
            _conection = connection;
            _horasExtraService = horaExtraService != null ? horaExtraService : new HorasExtraService(_conection, configuracion);
        }

        public void load(List<global::CFDI.src.Complementos.Nomina.HoraExtra> horasExtras, string IdGuidPercepcion, TipoProcedencia TipoProcedencia, string UUID)
        {
            // An empty list adds nothing. A null list or a failure on any item stops the loop and
            // is logged, and items already passed to add are not removed.
            try
            {
                foreach (global::CFDI.src.Complementos.Nomina.HoraExtra horasExtraCFDI in horasExtras)
                {
                    HorasExtra horaExtra = horasExtraCFDI.MapingCFDIToModel(UUID, TipoProcedencia, IdGuidPercepcion);
                    _horasExtraService.add(horaExtra);
                }
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError("Error en cargar los datos de horas extras V12 | " + e.Message, TipoLog.LOG_INFO);
            }
        }

        public async Task loadAsync(List<global::CFDI.src.Complementos.Nomina.HoraExtra> horasExtras, string IdGuidPercepcion, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                foreach (global::CFDI.src.Complementos.Nomina.HoraExtra horasExtraCFDI in horasExtras)
                {
                    HorasExtra horaExtra = horasExtraCFDI.MapingCFDIToModel(UUID, TipoProcedencia, IdGuidPercepcion);
                    await _horasExtraService.addAsync(horaExtra);
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en cargar los datos de horas extras V12 | " + ex.Message, TipoLog.LOG_INFO);
            }
        }
    }
}
