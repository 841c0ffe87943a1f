/*
 * Stores a payroll 1.1 complement and everything under it. load and loadAsync give the payroll a
 * fresh Guid, then map and add the payroll row linked to the voucher by idGuidComprobante. They
 * pass that Guid to LoadPercepciones, LoadDeducciones, LoadHorasExtras and LoadIncapacidad in that
 * order, each built on the same connection and configuration. The payroll row is added before any
 * child row. Exceptions that reach this class are logged and rethrown.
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
    public class LoadNomina
    {
        private System.Data.IDbConnection _conection;
        private readonly Configuracion configuracion;
        /// <summary>
        /// Used for the payroll row only; the child loaders build their own services.
        /// </summary>
        private INominaService _nominaService;


        public LoadNomina(System.Data.IDbConnection connection, Configuracion configuracion, INominaService nominaService = null)
        {
            _conection = connection;
            
            this.configuracion = configuracion;

            // Without a supplied service, a NominaService on the same connection is created, with
            // its other constructor arguments passed as null.
            _nominaService = nominaService ?? new NominaService(_conection, configuracion, null,null,null, null, null); 
        }

        /// <summary>
        /// metodo para el mapeo e insert de los datos de la nomina 1.1
        /// </summary>
        /// <param name="nominaCFDI"></param>
        /// <param name="TipoProcedencia"></param>
        /// <param name="UUID"></param>
        /// <param name="idGuidComprobante"></param>
        public void load(NominaComprobante nominaCFDI, TipoProcedencia TipoProcedencia, string UUID, string idGuidComprobante)
        {
            try
            {
                // A null complement is skipped without logging or error.
                if (nominaCFDI != null)
                {
                    // One Guid per payroll, reused as the parent key for every child loader below.
                    var IdGuidNomina = Guid.NewGuid();
                    var nomina = NominaExtension.MapingCFDIToModel(nominaCFDI, TipoProcedencia, UUID, IdGuidNomina.ToString(), idGuidComprobante);
                    // Added before the children; if it throws, no child is loaded.
                    _nominaService.add(nomina);

                    // Each section is optional: a null perceptions, deductions or overtime section
                    // is skipped and the others still load.
                    if (nominaCFDI.getPercepciones() != null)
                    {
                        var percepciones = new LoadPercepciones(_conection, configuracion);
                        percepciones.load(nominaCFDI.getPercepciones(), IdGuidNomina.ToString(), TipoProcedencia, UUID);
                    }

                    if (nominaCFDI.getDeducciones() != null)
                    {
                        var deducciones = new LoadDeducciones(_conection, configuracion);
                        deducciones.load(nominaCFDI.getDeducciones(), IdGuidNomina.ToString(), TipoProcedencia, UUID);
                    }

                    // The overtime list is given the payroll Guid as its parent key.
                    if (nominaCFDI.getHorasExtra() != null)
                    {
                        var horasExtras = new LoadHorasExtras(_conection, configuracion);
                        horasExtras.load(nominaCFDI.getHorasExtra(), IdGuidNomina.ToString(), TipoProcedencia, UUID);
                    }

                    // getIncapacidades is assumed non-null; a null list throws, ends the load and
                    // is logged and passed on.
                    if (nominaCFDI.getIncapacidades().Count > 0)
                    {
                        var incapacidad = new LoadIncapacidad(_conection, configuracion);
                        incapacidad.load(nominaCFDI.getIncapacidades(), IdGuidNomina.ToString(), TipoProcedencia, UUID);
                    }

                }


            }
            catch (Exception ex)
            {

                // Every failure is logged and passed on, so the caller learns of a partial payroll
                // load.
                LoggerService.LogError($"Error en Cargar Nómina 11 | {ex.Message}", TipoLog.LOG_INFO);
                // Rethrows with the original stack trace. LoadDeducciones, LoadHorasExtras and
                // LoadIncapacidad catch and log their own errors, so those failures never reach
                // this point.
                throw;
            }
        }

        /// <summary>
        /// metodo para el mapeo e insert de los datos de la nomina 1.1
        /// </summary>
        /// <param name="nominaCFDI"></param>
        /// <param name="TipoProcedencia"></param>
        /// <param name="UUID"></param>
        /// <param name="idGuidComprobante"></param>
        public async Task loadAsync(NominaComprobante nominaCFDI, TipoProcedencia TipoProcedencia, string UUID, string idGuidComprobante)
        {
            try
            {
                if (nominaCFDI != null)
                {
                    // A new Guid on every call, so loading the same complement twice creates two
                    // separate payroll trees.
                    var IdGuidNomina = Guid.NewGuid();
                    AccesoDatos.Entities.Nomina.Nomina11.Nomina nomina = NominaExtension.MapingCFDIToModel(nominaCFDI, TipoProcedencia, UUID, IdGuidNomina.ToString(), idGuidComprobante);
                    // Awaited before any child, so the payroll row is written first.
                    await _nominaService.addAsync(nomina);

                    if (nominaCFDI.getPercepciones() != null)
                    {
                        var percepciones = new LoadPercepciones(_conection, configuracion);
                        // The children run one after another, each awaited, in the same order as
                        // in load.
                        await percepciones.loadAsync(nominaCFDI.getPercepciones(), IdGuidNomina.ToString(), TipoProcedencia, UUID);
                    }

                    if (nominaCFDI.getDeducciones() != null)
                    {
                        var deducciones = new LoadDeducciones(_conection, configuracion);
                        await deducciones.loadAsync(nominaCFDI.getDeducciones(), IdGuidNomina.ToString(), TipoProcedencia, UUID);
                    }

                    if (nominaCFDI.getHorasExtra() != null)
                    {
                        var horasExtras = new LoadHorasExtras(_conection, configuracion);
                        await horasExtras.loadAsync(nominaCFDI.getHorasExtra(), IdGuidNomina.ToString(), TipoProcedencia, UUID);
                    }

                    // As in load, a null disabilities list throws here and is logged and passed on.
                    if (nominaCFDI.getIncapacidades().Count > 0)
                    {
                        var incapacidad = new LoadIncapacidad(_conection, configuracion);
                        await incapacidad.loadAsync(nominaCFDI.getIncapacidades(), IdGuidNomina.ToString(), TipoProcedencia, UUID);
                    }

                }

            }
            catch (Exception ex)
            {
                LoggerService.LogError($"Error en Cargar Nómina 11 | {ex.Message}", TipoLog.LOG_INFO);
                // Keeps the original stack trace for the caller of loadAsync.
                throw;
            }
        }
    }
}
