/*
 * Maps one Entidad node of a payroll CFDI into an EntidadSNCF model, linked to its employer record
 * through IdGuidPatron and to the document through the UUID, then adds it through the SNCF entity
 * service. The sync and async variants differ only in add versus addAsync, and both log and
 * swallow any exception.
 */
using AccesoDatos.Entities.Nomina.Nomina12;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Model.Nomina._1_2;
using Negocio.src.Contratos.Nomina.Nomina12;
using Negocio.src.Mappers.CFDIApi.Nomina12;
using Negocio.Servicio.NominaService.Nomina12;
using System;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Impl.CFDI.Nomina12Adapter
{
    public class LoadEntidadSNCFExtension
    {
        private IDbConnection _conection;
        private IEntidadSNCFService _entidadesSNCFService;

        /// <summary>
        /// Unlike the other loaders, this one keeps no configuration field; the configuration is
        /// used only to build the default EntidadSNCFService when none is injected.
        /// </summary>
        public LoadEntidadSNCFExtension(IDbConnection connection, Configuracion configuracion, IEntidadSNCFService entidadService = null)
        {
            _conection = connection;
            _entidadesSNCFService = entidadService != null ? entidadService : new EntidadSNCFService(_conection, configuracion);
        }

        public void load(global::CFDI.src.Complementos.Nomina.Entidad entidadCFDI, string IdGuidPatron, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                EntidadSNCF entidadSNCF = entidadCFDI.MapingCFDIToModel(UUID, TipoProcedencia, IdGuidPatron);
                _entidadesSNCFService.add(entidadSNCF);
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError("Error en cargar los datos de entidadSNCF V12 | " + e.Message, TipoLog.LOG_INFO);
            }
        }

        public async Task loadAsync(global::CFDI.src.Complementos.Nomina.Entidad entidadCFDI, string IdGuidPatron, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                EntidadSNCF entidad = entidadCFDI.MapingCFDIToModel(UUID, TipoProcedencia, IdGuidPatron);
                await _entidadesSNCFService.addAsync(entidad);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en cargar los datos de entidadSNCF V12 | " + ex.Message, TipoLog.LOG_INFO);
            }
        }
    }
}
