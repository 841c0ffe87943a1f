/*
 * Maps the subcontracting entries of a payroll 1.2 CFDI complement into SubContratacion models and
 * stores them through an ISubContratacionService. Every entry is linked to the parent given by
 * IdGuidEmpleado and tagged with the UUID and procedencia. The sync and async methods loop over
 * the list in order, adding one mapped entry at a time, and log instead of throwing on error.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using AccesoDatos.Entities.Nomina.Nomina12;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Nomina._1_2;
using Negocio.src.Contratos.Nomina.Nomina12;
using Negocio.Servicio.NominaService.Nomina12;

namespace Negocio.src.Impl.CFDI.Nomina12Adapter
{
    public class LoadSubContratacionCFDI
    {
        private ISubContratacionService _subContratacionService;
        private IDbConnection _conection;

        public LoadSubContratacionCFDI(IDbConnection connection, Common.src.Model.Configuraciones.Configuracion configuracion, ISubContratacionService subContratacionService = null)
        {
            _conection = connection;
            // No configuration field is kept; the configuration is used only to build the default
            // SubContratacionService.
            _subContratacionService = subContratacionService ?? new SubContratacionService(_conection, configuracion);
        }

        public void load(List<global::CFDI.src.Complementos.Nomina.SubContracion> SubContracionesCFDI, string IdGuidEmpleado, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                foreach (var subContratacionCFDI in SubContracionesCFDI)
                {
                    // The mapper is reached through its namespace-qualified name,
                    // Mappers.CFDIApi.Nomina12, which is not imported at the top.
                    SubContratacion subContratacion = Mappers.CFDIApi.Nomina12.SubContratacionExtension.MapingCFDIToModel(subContratacionCFDI, UUID, TipoProcedencia, IdGuidEmpleado);
                    _subContratacionService.add(subContratacion);
                }
            }
            catch (Exception ex)
            {
                // A failure ends the loop: entries already added remain and later entries are not
                // stored. A null list also lands here.
                LoggerService.LogError("Error en cargar los datos de subcontratacion V12 | " + ex.Message);
            }
        }

        public async Task loadAsync(List<global::CFDI.src.Complementos.Nomina.SubContracion> SubContracionesCFDI, string IdGuidEmpleado, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                foreach (var subContratacionCFDI in SubContracionesCFDI)
                {
                    var Nomina12SubContratacion =
                        Mappers.CFDIApi.Nomina12.SubContratacionExtension.MapingCFDIToModel(subContratacionCFDI,
                            UUID, TipoProcedencia, IdGuidEmpleado);
                    await _subContratacionService.addAsync(Nomina12SubContratacion);
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en cargar los datos de subcontratacion V12 | " + ex.Message);
            }
        }
    }
}
