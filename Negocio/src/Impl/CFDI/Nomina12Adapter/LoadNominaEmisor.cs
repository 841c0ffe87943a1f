/*
 * Writes the employer (emisor) node of one payroll 1.2 complement. The Patron is mapped with a new
 * Guid as its own id and the payroll id as its parent, then added through the patron service. If
 * it carries an entidad node, that node goes to LoadEntidadSNCFExtension under the employer's
 * Guid. Both the sync and async forms log errors and do not rethrow them.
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

namespace Negocio.src.Impl.CFDI.Nomina12Adapter
{
    public class LoadNominaEmisor
    {
        private IDbConnection _conection;
        private readonly Configuracion configuracion;
        private INominaPatronService _PatronService;
        /// <summary>
        /// Both load methods use the injected patron service. Without one, a NominaPatronService on
        /// the same connection is created.
        /// </summary>
        public LoadNominaEmisor(IDbConnection connection, Configuracion configuracion, INominaPatronService patronService = null)
        {
            _conection = connection;
            this.configuracion = configuracion;
            _PatronService = patronService ?? new NominaPatronService(_conection, configuracion);
        }


        public void load(Patron patronCFDI, string IdGuidNomina, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                // Generated once and used both as the employer record's id and as the parent id of
                // its entidad record.
                var guid = Guid.NewGuid();

                var emisor = Negocio.src.Mappers.CFDIApi.Nomina12.PatronExtension.MapingCFDIToModel(patronCFDI, UUID, IdGuidNomina, TipoProcedencia, guid.ToString());

                _PatronService.add(emisor);
                // The entidad node is optional, and when it is null only the employer row is
                // written. LoadNomina12 calls this method only with a non-null Patron.
                if (patronCFDI.getEntidad() != null)
                {
                    var LoadEntidadSNCFExtension = new LoadEntidadSNCFExtension(_conection, configuracion);
                    LoadEntidadSNCFExtension.load(patronCFDI.getEntidad(), guid.ToString(), TipoProcedencia, UUID);
                }

            }
            catch (Exception e)
            {
                // The error is logged and swallowed, so LoadNomina12 carries on with the receptor
                // and later parts.
                LoggerService.LogError("Error en cargar los datos de Emisor V12 | " + e.Message, TipoLog.LOG_INFO);
            }
        }

        public async Task loadAsync(Patron patronCFDI, string IdGuidNomina, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                var guid = Guid.NewGuid();

                var emisor = Negocio.src.Mappers.CFDIApi.Nomina12.PatronExtension.MapingCFDIToModel(patronCFDI, UUID, IdGuidNomina, TipoProcedencia, guid.ToString());

                // The employer add is awaited before the entidad load starts, keeping the same
                // parent-before-child order as load.
                await _PatronService.addAsync(emisor);
                if (patronCFDI.getEntidad() != null)
                {
                    var LoadEntidadSNCFExtension = new LoadEntidadSNCFExtension(_conection, configuracion);
                    await LoadEntidadSNCFExtension.loadAsync(patronCFDI.getEntidad(), guid.ToString(), TipoProcedencia, UUID);
                }

            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en cargar los datos de Emisor V12 | " + e.Message, TipoLog.LOG_INFO);
            }
        }
    }
}
