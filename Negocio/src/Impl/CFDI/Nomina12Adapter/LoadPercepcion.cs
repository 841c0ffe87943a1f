/*
 * Writes a list of perception (percepción) details under one parent id, together with their
 * share-title (acciones o títulos) and overtime nodes. Each DetalleNomina receives a new Guid and
 * is mapped with the parent id, the UUID and the source type. It is then added through the
 * percepcion service held by the instance. The new Guid becomes the parent id for
 * LoadAccionesTitulo and LoadHorasExtras. Both forms log and swallow exceptions.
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

    public class LoadPercepcion
    {
        private IDbConnection _conection;
        private readonly Configuracion configuracion;
        private IPercepcionService _percepcionService;
        /// <summary>
        /// Both load methods write through this service, either the injected one or a
        /// PercepcionService on the same connection, so a test double passed here sees every
        /// percepción add.
        /// </summary>
        public LoadPercepcion(IDbConnection connection, Configuracion configuracion, IPercepcionService percepcionesService = null)
        {
            _conection = connection;
            this.configuracion = configuracion;
            _percepcionService = percepcionesService ?? new PercepcionService(_conection, configuracion);
        }

        /// <summary>
        /// IdGuidPercepciones is the parent under which each percepción is stored, while each
        /// detail's own Guid is made inside the loop.
        /// </summary>
        public void load(List<DetalleNomina> percepcionesCFDI, string IdGuidPercepciones, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                foreach (DetalleNomina pagoPercepcion in percepcionesCFDI)
                {
                    // This per-item id links the acciones-títulos and horas-extra rows to this one
                    // percepción.
                    var guid = Guid.NewGuid();

                    var percepciones = PercepcionExtension.MapingCFDIToModel(pagoPercepcion, UUID, IdGuidPercepciones, TipoProcedencia, guid.ToString());

                    _percepcionService.add(percepciones);

                    // Acciones o títulos is a single optional node checked for null. Horas extra
                    // is a list checked by Count, so an empty list skips LoadHorasExtras and a
                    // null one would throw and end in the catch.
                    if (pagoPercepcion.getAccionesTitulo() != null)
                    {
                        var LoadAccionesTitulo = new LoadAccionesTitulo(_conection, configuracion);
                        LoadAccionesTitulo.load(pagoPercepcion.getAccionesTitulo(), guid.ToString(), TipoProcedencia, UUID);
                    }
                    if (pagoPercepcion.getHoraExtra().Count > 0)
                    {
                        var LoadHorasExtra = new LoadHorasExtras(_conection, configuracion);
                        LoadHorasExtra.load(pagoPercepcion.getHoraExtra(), guid.ToString(), TipoProcedencia, UUID);
                    }
                }
            }
            catch (Exception e)
            {
                // Logged with LOG_INFO and not rethrown. Percepciones added before the failure
                // stay written, and the rest of the list is skipped.
                LoggerService.LogError("Error en cargar los datos de Otros pagos V12 | " + e.Message, TipoLog.LOG_INFO);
            }


        }

        public async Task loadAsync(List<DetalleNomina> percepcionesCFDI, string IdGuidPercepciones, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                foreach (DetalleNomina percepcionCFDI in percepcionesCFDI)
                {
                    var guid = Guid.NewGuid();

                    var percepcion = PercepcionExtension.MapingCFDIToModel(percepcionCFDI, UUID, IdGuidPercepciones, TipoProcedencia, guid.ToString());

                    // Awaited before the child loaders, so each percepción is added before its
                    // nested rows.
                    await _percepcionService.addAsync(percepcion);

                    if (percepcionCFDI.getAccionesTitulo() != null)
                    {
                        var LoadAccionesTitulo = new LoadAccionesTitulo(_conection, configuracion);
                        await LoadAccionesTitulo.loadAsync(percepcionCFDI.getAccionesTitulo(), guid.ToString(), TipoProcedencia, UUID);
                    }
                    if (percepcionCFDI.getHoraExtra().Count > 0)
                    {
                        var LoadHorasExtra = new LoadHorasExtras(_conection, configuracion);
                        await LoadHorasExtra.loadAsync(percepcionCFDI.getHoraExtra(), guid.ToString(), TipoProcedencia, UUID);
                    }
                }
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en cargar los datos de Otros pagos V12 | " + e.Message, TipoLog.LOG_INFO);
            }


        }
    }
}
