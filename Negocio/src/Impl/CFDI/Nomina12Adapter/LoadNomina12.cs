/*
 * Writes a list of payroll 1.2 complements, with all their nested parts, to storage. Each
 * NominaComprobante gets a new Guid as the payroll record's id. The record is mapped with that id,
 * the CFDI UUID, the source type and the parent comprobante id, then added through the nomina
 * service. The same Guid string becomes the parent id passed to the emisor, receptor,
 * percepciones, deducciones, otros pagos and incapacidades loaders, each built on the shared
 * connection. LoadNominaEmisor, LoadOtrosPagos and LoadIncapacidades log and swallow their own
 * errors, but this class logs and rethrows, so its caller sees failures.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using CFDI.src.Complementos.Nomina;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Model.Nomina._1_2;
using Negocio.Servicio.NominaService.Nomina12;
using Negocio.src.Contratos.Nomina.Nomina12;
using Negocio.src.Mappers.CFDIApi.Nomina12;

namespace Negocio.src.Impl.CFDI.Nomina12Adapter
{

    public class LoadNomina12
    {
        private IDbConnection _conection;
        private readonly Configuracion configuracion;
        private INominaService _nomina12;
        /// <summary>
        /// nominaService may be injected. When it is null, a NominaService on the same connection
        /// is created, and both load methods write the payroll record through it.
        /// </summary>
        public LoadNomina12(IDbConnection connection, Configuracion configuracion, INominaService nominaService = null)
        {
            _conection = connection;
            this.configuracion = configuracion;
            _nomina12 = nominaService ?? new NominaService(_conection, configuracion);
        }

        /// <summary>
        /// idGuidComprobante links each payroll record to its comprobante, and UUID and
        /// TipoProcedencia are passed to every mapper and loader below.
        /// </summary>
        public void load(List<NominaComprobante> listaNominaCFDI, TipoProcedencia TipoProcedencia, string UUID, string idGuidComprobante)
        {
            try
            {
                // A null list writes nothing and returns without error, while an empty list simply
                // skips the loop.
                if (listaNominaCFDI != null)
                {
                    foreach (NominaComprobante nominaCFDI in listaNominaCFDI)
                    {



                        // Each complement gets its own id, so two complements in one comprobante
                        // produce separate payroll records and their children stay apart.
                        var guid = Guid.NewGuid();

                        var nomina = Negocio.src.Mappers.CFDIApi.Nomina12.NominaExtension.MapingCFDIToModel(nominaCFDI, UUID, TipoProcedencia, guid.ToString(), idGuidComprobante);
                        
                        // The payroll record is added before any child, so each child is written
                        // under an id whose parent record already exists.
                        _nomina12.add(nomina);

                        // Emisor, receptor, percepciones and deducciones are single optional nodes
                        // checked for null, and a missing node skips its loader.
                        if (nominaCFDI.getEmisor() != null)
                        {
                            LoadNominaEmisor loadEmisor = new LoadNominaEmisor(_conection, configuracion);
                            // LoadNominaEmisor logs and swallows its own errors, so a failed
                            // emisor write does not stop the receptor or any later part.
                            loadEmisor.load(nominaCFDI.getEmisor(), guid.ToString(), TipoProcedencia, UUID);
                        }
                        if (nominaCFDI.getReceptor() != null)
                        {
                            LoadEmpleado loadReceptor = new LoadEmpleado(_conection, configuracion);
                            loadReceptor.load(nominaCFDI.getReceptor(), guid.ToString(), TipoProcedencia, UUID);
                        }
                        if (nominaCFDI.getPercepciones() != null)
                        {
                            LoadPercepciones loadPercepciones = new LoadPercepciones(_conection, configuracion);
                            loadPercepciones.load(nominaCFDI.getPercepciones(), guid.ToString(), TipoProcedencia, UUID);
                        }
                        if (nominaCFDI.getDeducciones() != null)
                        {
                            LoadDeducciones loadDeducciones = new LoadDeducciones(_conection, configuracion);
                            loadDeducciones.load(nominaCFDI.getDeducciones(), guid.ToString(), TipoProcedencia, UUID);
                        }
                        // Otros pagos and incapacidades are lists tested by Count, so an empty
                        // list skips its loader. A null list would throw here and reach the caller
                        // through the catch.
                        if (nominaCFDI.getOtrosPagos().Count > 0)
                        {
                            LoadOtrosPagos loadOtroPago = new LoadOtrosPagos(_conection, configuracion);
                            loadOtroPago.load(nominaCFDI.getOtrosPagos(), guid.ToString(), TipoProcedencia, UUID);
                        }
                        if (nominaCFDI.getIncapacidades().Count > 0)
                        {
                            // LoadIncapacidades catches its own errors, so a failed disability
                            // write is only logged and the loop moves on to the next complement.
                            LoadIncapacidades loadIncapacidad = new LoadIncapacidades(_conection, configuracion);
                            loadIncapacidad.load(nominaCFDI.getIncapacidades(), guid.ToString(), TipoProcedencia, UUID);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Only the message is logged; the exception itself is passed on to the caller.
                LoggerService.LogError("Error en Cargar Nómina 12 | " + e.Message, TipoLog.LOG_INFO);
                throw;
            }
        }


        /// <summary>
        /// Runs the same steps as load, awaited one by one, so the payroll add finishes before any
        /// child starts and the children run in the same fixed order.
        /// </summary>
        public async Task loadAsync(List<NominaComprobante> listaNominaCFDI, TipoProcedencia TipoProcedencia, string UUID, string idGuidComprobante)
        {
            try
            {
                if (listaNominaCFDI != null)
                {
                    foreach (NominaComprobante nominaCFDI in listaNominaCFDI)
                    {
                        var guid = Guid.NewGuid();

                        var nomina = NominaExtension.MapingCFDIToModel(nominaCFDI, UUID, TipoProcedencia, guid.ToString(), idGuidComprobante);
                        
                        // Awaited so the parent record exists before any nested loader is awaited
                        // below.
                        await _nomina12.addAsync(nomina);

                        if (nominaCFDI.getEmisor() != null)
                        {
                            LoadNominaEmisor loadEmisor = new LoadNominaEmisor(_conection, configuracion);
                            await loadEmisor.loadAsync(nominaCFDI.getEmisor(), guid.ToString(), TipoProcedencia, UUID);
                        }
                        if (nominaCFDI.getReceptor() != null)
                        {
                            LoadEmpleado loadReceptor = new LoadEmpleado(_conection, configuracion);
                            await loadReceptor.loadAsync(nominaCFDI.getReceptor(), guid.ToString(), TipoProcedencia, UUID);
                        }
                        if (nominaCFDI.getPercepciones() != null)
                        {
                            LoadPercepciones loadPercepciones = new LoadPercepciones(_conection, configuracion);
                            await loadPercepciones.loadAsync(nominaCFDI.getPercepciones(), guid.ToString(), TipoProcedencia, UUID);
                        }
                        if (nominaCFDI.getDeducciones() != null)
                        {
                            LoadDeducciones loadDeducciones = new LoadDeducciones(_conection, configuracion);
                            await loadDeducciones.loadAsync(nominaCFDI.getDeducciones(), guid.ToString(), TipoProcedencia, UUID);
                        }
                        if (nominaCFDI.getOtrosPagos().Count > 0)
                        {
                            LoadOtrosPagos loadOtroPago = new LoadOtrosPagos(_conection, configuracion);
                            await loadOtroPago.loadAsync(nominaCFDI.getOtrosPagos(), guid.ToString(), TipoProcedencia, UUID);
                        }
                        if (nominaCFDI.getIncapacidades().Count > 0)
                        {
                            LoadIncapacidades loadIncapacidad = new LoadIncapacidades(_conection, configuracion);
                            await loadIncapacidad.loadAsync(nominaCFDI.getIncapacidades(), guid.ToString(), TipoProcedencia, UUID);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en Cargar Nómina 12 | " + e.Message, TipoLog.LOG_INFO);
                // The bare throw keeps the original stack trace. Nothing here undoes rows already
                // written, so a complement that failed midway leaves its earlier rows in place.
                throw;
            }
        }
    }
}
