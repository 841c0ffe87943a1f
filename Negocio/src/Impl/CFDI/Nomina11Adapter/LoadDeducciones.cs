/*
 * Stores the deductions block of a payroll 1.1 complement and then its individual deductions. load
 * and loadAsync give the block a fresh Guid, map it with the payroll's IdGuidNomina as parent key,
 * and add it. They then hand the same Guid to LoadDeduccion, which passes it to the mapper with
 * each child row. A null block stores nothing. Errors are logged and not rethrown, so the caller
 * carries on, and failures inside LoadDeduccion are caught there and never reach this catch.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using CFDI.src.Complementos.Nomina;
using Negocio.src.Contratos.Nomina.Nomina11;
using Negocio.src.Mappers.CFDIApi.Nomina11;
using Negocio.src.Servicio.NominaService.Nomina11;
using System;
using System.Threading.Tasks;

namespace Negocio.src.Impl.CFDI.Nomina11Adapter
{
    public class LoadDeducciones
    {
        private System.Data.IDbConnection _conection;
        private readonly Configuracion configuracion;

        private IDeduccionesService _deduccionesService;
        public LoadDeducciones(System.Data.IDbConnection connection, Configuracion configuracion, IDeduccionesService deduccionesService = null)
        {
            _conection = connection;
            this.configuracion = configuracion;
            // Without a supplied service, a DeduccionesService on the same connection is built.
            _deduccionesService = deduccionesService ?? new DeduccionesService(_conection, configuracion, null, null); 
        }

      
        public void load(Deducciones ddeduccionesCFDi, string IdGuidNomina, TipoProcedencia TipoProcedencia, string UUID)
        {


            try
            {

                if (ddeduccionesCFDi != null)
                {

                    // The Guid is made before the insert so the same key can be handed to the
                    // child rows.
                    var IdGuidDeducciones = Guid.NewGuid();
                    AccesoDatos.Entities.Nomina.Nomina11.Deducciones deducciones = DeduccionesExtension.MapingCFDIToModel(ddeduccionesCFDi, TipoProcedencia, UUID, IdGuidNomina, IdGuidDeducciones.ToString());
                    _deduccionesService.add(deducciones);

                    // The block is added first, so a block with no deductions still stores its own
                    // row; getDeduccions must not return null, or the count check throws into the
                    // catch.
                    if (ddeduccionesCFDi.getDeduccions().Count > 0)
                    {
                        // A new LoadDeduccion with its default service is used, not any service
                        // supplied to this class.
                        var loadDeduccion = new LoadDeduccion(_conection, configuracion);
                        loadDeduccion.load(ddeduccionesCFDi.getDeduccions(), IdGuidDeducciones.ToString(), TipoProcedencia, UUID);
                    }
                }
               


            }
            catch (Exception ex)
            {
                LoggerService.LogError($"Error en cargar los datos de deducciones V11 | {ex.Message}", TipoLog.LOG_INFO);
            }
        }

        public async Task loadAsync(Deducciones ddeduccionesCFDi, string IdGuidNomina, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                if (ddeduccionesCFDi != null)
                {
                    var IdGuidDeducciones = Guid.NewGuid();
                    AccesoDatos.Entities.Nomina.Nomina11.Deducciones deducciones = DeduccionesExtension.MapingCFDIToModel(ddeduccionesCFDi, TipoProcedencia, UUID, IdGuidNomina, IdGuidDeducciones.ToString());
                    await _deduccionesService.addAsync(deducciones);

                    if (ddeduccionesCFDi.getDeduccions().Count > 0)
                    {
                        var loadDeduccion = new LoadDeduccion(_conection, configuracion);
                        await loadDeduccion.loadAsync(ddeduccionesCFDi.getDeduccions(), IdGuidDeducciones.ToString(), TipoProcedencia, UUID);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError($"Error en cargar los datos de deducciones V11 | {ex.Message}", TipoLog.LOG_INFO);
            }
        }
    }
}
