/*
 * Maps one retirement and pension part of a payroll receipt to a model row and stores it through a
 * service, in a blocking or an awaited form. The constructor uses the service passed in, or builds
 * one on the given connection. Both methods tag the row with the receipt UUID, its origin and the
 * parent earnings-group identifier, then log any failure instead of passing it on.
 */
using System;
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
    /// <summary>
    /// Writes the retirement and pension block of an earnings group, linked through
    /// IdGuidPercepciones.
    /// </summary>
    public class LoadJubilacionPensionRetiro
    {
        private IDbConnection _conection;
        private IJubilacionPensionRetiroService _jubilacionPensionRetiroService;
        /// <summary>
        /// The configuration is only used to build the default service; it is not kept.
        /// </summary>
        public LoadJubilacionPensionRetiro(IDbConnection connection, Configuracion configuracion, IJubilacionPensionRetiroService jubilacionPensionRetiroService = null)
        {
            _conection = connection;
            // Unlike the list loaders, both methods use this field, so a service passed in takes
            // effect.
            _jubilacionPensionRetiroService = jubilacionPensionRetiroService ?? new JubilacionPensionRetiroService(_conection, configuracion);
        }

        public void load(JubilacionPensionRetiro jubilacionPensionRetiroCFDI, string IdGuidPercepciones, TipoProcedencia TipoProcedencia, string UUID)
        {
            // Errors are logged and swallowed; the caller carries on with sibling parts.
            try
            {
                // The arguments here go UUID, origin, parent key, unlike the earning and
                // other-payment mappers. No new identifier is made, since no child rows point to
                // this one.
                var jubilacion = JubilacionPensionRetiroExtension.MapingCFDIToModel(jubilacionPensionRetiroCFDI, UUID, TipoProcedencia, IdGuidPercepciones);
                _jubilacionPensionRetiroService.add(jubilacion);
            }
            catch (Exception e)
            {
                // Only the message is logged, at info level, so the stack trace is lost.
                LoggerService.LogError("Error en cargar los datos de jubilacion pensión V12 | " + e.Message, TipoLog.LOG_INFO);
            }
        }

        public async Task loadAsync(JubilacionPensionRetiro jubilacionPensionRetiroCFDI, string IdGuidPercepciones, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {


                var jubilacion = JubilacionPensionRetiroExtension.MapingCFDIToModel(jubilacionPensionRetiroCFDI, UUID, TipoProcedencia, IdGuidPercepciones);
                // The awaited write sits inside the try, so asynchronous failures are also caught,
                // and the returned task still completes normally.
                await _jubilacionPensionRetiroService.addAsync(jubilacion);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en cargar los datos de jubilacion pensión V12 | " + e.Message, TipoLog.LOG_INFO);
            }
        }
    }
}
