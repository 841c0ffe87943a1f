/*
 * Stores each perception detail of a payroll 1.1 complement as its own record, with every record
 * linked to one perceptions parent id. Any exception during the loop is logged with its message
 * and swallowed, so callers are not told of the failure.
 */
using System;
using System.Collections.Generic;
using System.Data;
using AccesoDatos.Entities.Nomina.Nomina11;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using CFDI.src.Complementos.Nomina;
using Negocio.src.Contratos.Nomina.Nomina11;
using Negocio.src.Mappers.CFDIApi.Nomina11;
using Negocio.src.Servicio.NominaService.Nomina11;
using System.Threading.Tasks;
using Negocio.src.Contratos;
using Common.src.Model.Nomina._1_1;
using Common.Loggin;

namespace Negocio.src.Impl.CFDI.Nomina11Adapter
{
    public class LoadPercepcion
    {
        private IDbConnection _conection;
        private readonly Configuracion configuracion;

        private IPercepcionService _percepcionService;


        /// <summary>
        /// When no service is injected, one is built on the same connection and configuration.
        /// </summary>
        public LoadPercepcion(IDbConnection connection,
            Configuracion configuracion,
            IPercepcionService percepcionesService = null)
        {
            _conection = connection;
            this.configuracion = configuracion;
            _percepcionService = percepcionesService ?? new PercepcionService(_conection, configuracion);
        }

        /// <summary>
        /// IdGuidPercepciones is the id of the parent perceptions record and is written into every
        /// detail. A failure stops the loop at that item, and items already added are not undone
        /// here.
        /// </summary>
        public void load(List<DetalleNomina> percepcionesCFDI, string IdGuidPercepciones, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                // A null list throws here, and the catch below logs and absorbs it.
                foreach (var percepcionCFDI in percepcionesCFDI)
                {
                    var guid = Guid.NewGuid();
                    var percepcion = PercepcionExtension.MapingCFDIToModel(percepcionCFDI, TipoProcedencia, UUID, IdGuidPercepciones);
                    _percepcionService.add(percepcion);
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en cargar los datos de Otros pagos V11 | " + ex.Message);
            }
        }

        /// <summary>
        /// Each add is awaited before the next item, and a failure is logged the same way as in
        /// load.
        /// </summary>
        public async Task loadAsync(List<DetalleNomina> percepcionesCFDI, string IdGuidPercepciones, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                foreach (var percepcionCFDI in percepcionesCFDI)
                {
                    var guid = Guid.NewGuid();
                    var percepcion = PercepcionExtension.MapingCFDIToModel(percepcionCFDI, TipoProcedencia, UUID, IdGuidPercepciones);
                    await _percepcionService.addAsync(percepcion);
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en cargar los datos de Otros pagos V11 | " + ex.Message);
            }
        }

    }
}
