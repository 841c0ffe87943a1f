/*
 * Maps each overtime entry of a payroll 1.1 complement to a HorasExtra entity and stores it,
 * passing the caller's key in IdGuidPercepcion, the voucher UUID and the origin to the mapper.
 * load and loadAsync add the entries in list order, and the async form awaits each insert before
 * the next. Errors are logged and swallowed, so entries stored before a failure remain and the
 * remaining ones are skipped.
 */
using AccesoDatos.Entities.Nomina.Nomina11;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using CFDI.src.Complementos.Nomina;
using Negocio.src.Contratos.Nomina.Nomina11;
using Negocio.src.Mappers.CFDIApi.Nomina11;
using Negocio.src.Servicio.NominaService.Nomina11;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Negocio.src.Impl.CFDI.Nomina11Adapter
{
    public class LoadHorasExtras
    {
        private System.Data.IDbConnection _conection;
        private IHorasExtraService _horasExtraService;
        public LoadHorasExtras(System.Data.IDbConnection connection, Configuracion configuracion, IHorasExtraService horaExtraService = null)
        {
            _conection = connection;
            // A supplied service is used as is; otherwise a HorasExtraService on the shared
            // connection is built.
            _horasExtraService = horaExtraService ?? new HorasExtraService(_conection, configuracion, null);
        }

     
        public void load(List<HoraExtra> horasExtras, string IdGuidPercepcion, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                // A null list throws and lands in the catch; an empty one adds nothing.
                foreach (var horasExtraCFDI in horasExtras)
                {
                    HorasExtra horaExtra = HorasExtraExtension.MapingCFDIToModel(horasExtraCFDI, TipoProcedencia, UUID, IdGuidPercepcion);
                    _horasExtraService.add(horaExtra);
                }

            }
            catch (Exception ex)
            {
                LoggerService.LogError($"Error en cargar los datos de horas extras V11 | {ex.Message}", TipoLog.LOG_INFO);
            }
        }

        public async Task loadAsync(List<HoraExtra> horasExtras, string IdGuidPercepcion, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                foreach (var horasExtraCFDI in horasExtras)
                {
                    HorasExtra horaExtra = HorasExtraExtension.MapingCFDIToModel(horasExtraCFDI, TipoProcedencia, UUID, IdGuidPercepcion);
                    await _horasExtraService.addAsync(horaExtra);
                }

            }
            catch (Exception ex)
            {
                LoggerService.LogError($"Error en cargar los datos de horas extras V11 | {ex.Message}", TipoLog.LOG_INFO);
            }
        }

       
    }
}
