/*
 * Shows or hides the four advanced-search panels of the retention listing and keeps the choice in
 * IsMenuListadoRetencion. handle applies the saved flag, handleMas expands and handleMenos
 * collapses, and both write the new state through saveConfiguracion. The mas and menos buttons are
 * always left opposite, so the visible one is the action that reverses the current state.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Negocio.src.Contratos.ConfiguracionData;
using Negocio.src.Servicio.ConfiguracionData;
using System;
using System.Windows.Forms;

namespace TalleVex.src.Impl.Forms.PanelBusquedaAvanzada
{
    public class PanelBusquedaAvanzadaRetencion
    {
        public static void handle(Panel empresa, Panel tipo, Panel mes, Panel anio, Button mas, Button menos, bool isBusquedaAvanzadaListadoEmpresa, Configuracion configuracion)
        {
            try
            {
                // Nothing happens without a configuration; the exact string "true" expands, and
                // every other value, null included, collapses.
                if (configuracion != null)
                {
                    if (configuracion.Listado.IsMenuListadoRetencion == "true")
                    {
                        handleMas(empresa, tipo, mes, anio, mas, menos, configuracion);
                    }
                    else
                    {
                        handleMenos(empresa, tipo, mes, anio, mas, menos, isBusquedaAvanzadaListadoEmpresa, configuracion);
                    }
                }
                    
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en la búsqueda avanzada Retención handle " + " | " + "Mensaje: " + e.Message, TipoLog.LOG_INFO);
            }
        }

        public static void handleMas(Panel empresa, Panel tipo, Panel mes, Panel anio, Button mas, Button menos, Configuracion configuracion)
        {
            // Visibility of the empresa panel decides the whole group; when it is already shown,
            // the method neither changes controls nor saves.
            if (!empresa.Visible)
            {
                empresa.Visible = true;
                mes.Visible = true;
                tipo.Visible = true;
                anio.Visible = true;
                menos.Visible = true;
                mas.Visible = false;

                if (configuracion != null)
                {
                    saveConfiguracion(configuracion, "true");
                }
            }
        }
        public static void handleMenos(Panel empresa, Panel tipo, Panel mes, Panel anio, Button mas, Button menos, bool isBusquedaAvanzadaListadoEmpresa, Configuracion configuracion)
        {
            isBusquedaAvanzadaListadoEmpresa = false;
            empresa.Visible = false;
            mes.Visible = false;
            tipo.Visible = false;
            anio.Visible = false;
            menos.Visible = false;
            mas.Visible = true;

            // This path has no visibility guard, so collapsing always writes "false", even when
            // the stored flag already holds it.
            if (configuracion != null)
            {
                saveConfiguracion(configuracion, "false");
            }
        }

        /// <summary>
        /// The flag is changed on the caller's configuration object before that whole object is
        /// saved by a fresh ConfiguracionService. Outside handle, errors from saving reach the
        /// caller.
        /// </summary>
        private static void saveConfiguracion(Configuracion configuracion, string isMas)
        {
            configuracion.Listado.IsMenuListadoRetencion = isMas;

            IConfiguracionService handle = new ConfiguracionService();
            handle.save(configuracion);
        }
    }
}
