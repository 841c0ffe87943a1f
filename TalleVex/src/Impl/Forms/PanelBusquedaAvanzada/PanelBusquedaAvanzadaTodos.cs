/*
 * Shows or hides the four advanced-search panels of the listing of all vouchers and keeps the
 * choice in IsMenuListadoTodos. handle applies the stored flag through handleMas or handleMenos.
 * Unlike the other listing variants, both actions here check the empresa panel's visibility and
 * save only when the stored flag differs from the new state. As a result, restoring the state on
 * load does not write the configuration again.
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
    public class PanelBusquedaAvanzadaTodos
    {
        public static void handle(Panel empresa, Panel tipo, Panel mes, Panel anio, Button mas, Button menos, bool isBusquedaAvanzadaListadoEmpresa, Configuracion configuracion)
        {
            try
            {
                // A null configuration skips everything; only "true" expands, and any other value
                // collapses.
                if (configuracion != null)
                {
                    if (configuracion.Listado.IsMenuListadoTodos == "true")
                    {
                        handleMas(empresa, tipo, mes, anio, mas, menos,  configuracion);
                    }
                    else
                    {
                        handleMenos(empresa, tipo, mes, anio, mas, menos, isBusquedaAvanzadaListadoEmpresa, configuracion);
                    }
                }
                    
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en la búsqueda avanzada Todos handle " + " | " + "Mensaje: " + e.Message, TipoLog.LOG_INFO);
            }
        }

        public static void handleMas(Panel empresa, Panel tipo, Panel mes, Panel anio, Button mas, Button menos, Configuracion configuracion)
        {
            // An already visible empresa panel means the group is expanded, so nothing changes.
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
                    // Saving is skipped when the flag already reads "true"; for example, a stored
                    // "false" or null is replaced and written once.
                    if (configuracion.Listado.IsMenuListadoTodos != "true")
                    {
                        saveConfiguracion(configuracion, "true");
                    }
                }
            }
        }
        public static void handleMenos(Panel empresa, Panel tipo, Panel mes, Panel anio, Button mas, Button menos, bool isBusquedaAvanzadaListadoEmpresa, Configuracion configuracion)
        {
            // Collapsing only acts when the group is currently shown, so an already collapsed form
            // is left untouched.
            if (empresa.Visible)
            {
                isBusquedaAvanzadaListadoEmpresa = false;
                empresa.Visible = false;
                mes.Visible = false;
                tipo.Visible = false;
                anio.Visible = false;
                menos.Visible = false;
                mas.Visible = true;

                if (configuracion != null)
                {
                    // Only a flag that is not already "false" is rewritten; a null flag therefore
                    // becomes "false" and is saved.
                    if (configuracion.Listado.IsMenuListadoTodos != "false")
                    {
                        saveConfiguracion(configuracion, "false");
                    }
                }
            }
        }

        /// <summary>
        /// Updates the flag on the caller's configuration object and saves the whole object through
        /// a new ConfiguracionService. Errors propagate unless the call came through handle.
        /// </summary>
        private static void saveConfiguracion(Configuracion configuracion, string isMas)
        {
            configuracion.Listado.IsMenuListadoTodos = isMas;

            IConfiguracionService handle = new ConfiguracionService();
            handle.save(configuracion);
        }
    }
}
