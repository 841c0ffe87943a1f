/*
 * Writes the earnings group row of a version 1.2 payroll complement, then passes its earnings
 * list, retirement part and severance part to their own loaders, all keyed by one identifier made
 * per call. The group row goes first, then earnings, retirement and severance, in that order.
 * Every child loader gets the same connection and configuration held here. Any exception is logged
 * and not rethrown, so rows stored before it remain and the caller sees no failure.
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

namespace Negocio.src.Impl.CFDI.Nomina12Adapter
{
    /// <summary>
    /// Writes the earnings group of a payroll complement, then its single earnings, retirement and
    /// severance parts under a new group identifier.
    /// </summary>
    public class LoadPercepciones
    {
        private IDbConnection _conection;
        private readonly Configuracion configuracion;
        /// <summary>
        /// Used only for the group row; the child parts go through loaders built in each method.
        /// </summary>
        private IPercepcionesService _percepcionesService;
        public LoadPercepciones(IDbConnection connection, Configuracion configuracion, IPercepcionesService percepcionesService = null)
        {
            _conection = connection;
            this.configuracion = configuracion;
            // With no service passed in, the default one is built on the same connection the child
            // loaders receive.
            _percepcionesService = percepcionesService ?? new PercepcionesService(_conection, configuracion);
        }


        /// <summary>
        /// IdGuidNomina is the parent complement's key; the generated identifier links all child
        /// parts to this group.
        /// </summary>
        public void load(Percepciones percepcionesCFDI, string IdGuidNomina, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                // A new identifier per call means loading the same complement twice stores two
                // separate groups with different keys.
                var guid = Guid.NewGuid();

                var percepciones = Negocio.src.Mappers.CFDIApi.Nomina12.PercepcionesExtension.MapingCFDIToModel(percepcionesCFDI, UUID, IdGuidNomina, TipoProcedencia, guid.ToString());

                // If this insert throws, the catch is reached before any child loader runs, so no
                // part is written under a group that was not added.
                _percepcionesService.add(percepciones);

                // The list is tested by Count, so a null list throws, and retirement and severance
                // are then never written.
                if (percepcionesCFDI.getPercepciones().Count > 0)
                {
                    // A new loader is built on each call rather than kept in a field.
                    var loadpercepcion = new LoadPercepcion(_conection, configuracion);
                    loadpercepcion.load(percepcionesCFDI.getPercepciones(), guid.ToString(), TipoProcedencia, UUID);
                }

                // Retirement and severance are optional and are loaded only when present.
                if (percepcionesCFDI.getJubilacionPensionRetiro() != null)
                {
                    var loadJubilacion = new LoadJubilacionPensionRetiro(_conection, configuracion);
                    loadJubilacion.load(percepcionesCFDI.getJubilacionPensionRetiro(), guid.ToString(), TipoProcedencia, UUID);
                }

                // Checked independently of retirement, so a receipt may carry either part, both or
                // neither.
                if (percepcionesCFDI.getSeparacionIndemnizacion() != null)
                {
                    var loadSeperacion = new LoadSeparacionIndemnizacion(_conection, configuracion);
                    loadSeperacion.load(percepcionesCFDI.getSeparacionIndemnizacion(), guid.ToString(), TipoProcedencia, UUID);
                }

            }
            catch (Exception e)
            {
                // The exception is not rethrown, so LoadPercepciones gives its caller no sign that
                // a part was skipped.
                LoggerService.LogError("Error en cargar los datos de percepciones V12 | " + e.Message, TipoLog.LOG_INFO);
            }
        }
        /// <summary>
        /// Same steps and order as load, each awaited before the next.
        /// </summary>
        public async Task loadAsync(Percepciones percepcionesCFDI, string IdGuidNomina, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                var guid = Guid.NewGuid();

                var percepciones = Negocio.src.Mappers.CFDIApi.Nomina12.PercepcionesExtension.MapingCFDIToModel(percepcionesCFDI, UUID, IdGuidNomina, TipoProcedencia, guid.ToString());

                // Awaited before the children, so the group insert finishes before any child
                // insert starts.
                await _percepcionesService.addAsync(percepciones);

                if (percepcionesCFDI.getPercepciones().Count > 0)
                {
                    var loadpercepcion = new LoadPercepcion(_conection, configuracion);
                    await loadpercepcion.loadAsync(percepcionesCFDI.getPercepciones(), guid.ToString(), TipoProcedencia, UUID);
                }

                if (percepcionesCFDI.getJubilacionPensionRetiro() != null)
                {
                    var loadJubilacion = new LoadJubilacionPensionRetiro(_conection, configuracion);
                    await loadJubilacion.loadAsync(percepcionesCFDI.getJubilacionPensionRetiro(), guid.ToString(), TipoProcedencia, UUID);
                }

                // Runs only after the retirement load has completed, keeping the same order as
                // load.
                if (percepcionesCFDI.getSeparacionIndemnizacion() != null)
                {
                    var loadSeperacion = new LoadSeparacionIndemnizacion(_conection, configuracion);
                    await loadSeperacion.loadAsync(percepcionesCFDI.getSeparacionIndemnizacion(), guid.ToString(), TipoProcedencia, UUID);
                }

            }
            catch (Exception e)
            {
                // As in load, the error is logged and swallowed, and the returned task completes
                // normally.
                LoggerService.LogError("Error en cargar los datos de percepciones V12 | " + e.Message, TipoLog.LOG_INFO);
            }

        }
    }
}
