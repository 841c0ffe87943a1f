/*
 * Shows or hides the four advanced-search panels of the local listing and stores that choice in
 * the configuration's IsMenuListadoLocal flag. handle restores the saved state, while handleMas
 * expands and handleMenos collapses; both persist the new state through saveConfiguracion. The mas
 * and menos buttons are always set opposite to each other, so only the one that reverses the
 * current state is visible.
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
    public class PanelBusquedaAvanzadaLocal
    {
        public static void handle(Panel empresa, Panel tipo, Panel mes, Panel anio, Button mas, Button menos, bool isBusquedaAvanzadaListadoEmpresa, Configuracion configuracion)
        {
            try
            {
                // A null configuration leaves every control untouched. Only the exact string
                // "true" expands; "false", null or any other value collapses.
                if(configuracion != null)
                {
                    if (configuracion.Listado.IsMenuListadoLocal == "true")
                    {
                        handleMas(empresa, tipo, mes, anio, mas, menos, configuracion);
                    }
                    else
                    {
                        handleMenos(empresa, tipo, mes, anio, mas, menos, isBusquedaAvanzadaListadoEmpresa,configuracion);
                    }
                }
                
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en la búsqueda avanzada SAT handle " + " | " + "Mensaje: " + e.Message, TipoLog.LOG_INFO);
            }
        }

        public static void handleMas(Panel empresa, Panel tipo, Panel mes, Panel anio, Button mas, Button menos, Configuracion configuracion)
        {
            // The empresa panel stands for the whole group: if it is already visible, nothing
            // changes and nothing is saved.
            if (!empresa.Visible)
            {
                empresa.Visible = true;
                mes.Visible = true;
                tipo.Visible = true;
                anio.Visible = true;
                menos.Visible = true;
                mas.Visible = false;

                if(configuracion != null)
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

            // Unlike handleMas, this hides and saves unconditionally, so handle writes "false"
            // again each time it runs on a collapsed saved state.
            if (configuracion != null)
            {
                saveConfiguracion(configuracion, "false");
            }
        }

        /// <summary>
        /// Sets the flag on the passed configuration object, then saves that whole object through a
        /// new ConfiguracionService. Exceptions raised here are caught only when the call came
        /// through handle.
        /// </summary>
        private static void saveConfiguracion(Configuracion configuracion, string isMas)
        {
            configuracion.Listado.IsMenuListadoLocal = isMas;

            IConfiguracionService handle = new ConfiguracionService();
            handle.save(configuracion);
        }
    }
}
