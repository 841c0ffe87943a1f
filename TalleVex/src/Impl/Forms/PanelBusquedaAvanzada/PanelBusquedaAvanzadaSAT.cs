/*
 * Shows or hides the four advanced-search panels of the SAT listing and persists the choice in
 * IsMenuListadoSAT. handle re-applies the stored flag, while handleMas and handleMenos are the
 * expand and collapse actions. Each action updates the flag and saves the configuration through
 * saveConfiguracion, with the mas and menos buttons kept opposite to each other.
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
    public class PanelBusquedaAvanzadaSAT
    {
        public static void handle(Panel empresa, Panel tipo, Panel mes, Panel anio, Button mas, Button menos, bool isBusquedaAvanzadaListadoEmpresa, Configuracion configuracion)
        {
            try
            {
                // With a null configuration every control stays as it is; only "true" expands, and
                // anything else, null included, collapses.
                if(configuracion != null)
                {
                    if (configuracion.Listado.IsMenuListadoSAT == "true")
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
                LoggerService.LogError("Error en la búsqueda avanzada SAT handle " + " | " + "Mensaje: " + e.Message, TipoLog.LOG_INFO);
            }
        }

        public static void handleMas(Panel empresa, Panel tipo, Panel mes, Panel anio, Button mas, Button menos, Configuracion configuracion)
        {
            // If the empresa panel is already visible, the group counts as expanded and the call
            // does nothing, including no save.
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

            // Collapsing saves "false" on every call, because this method has no check on the
            // current panel state.
            if (configuracion != null)
            {
                saveConfiguracion(configuracion, "false");
            }
        }

        /// <summary>
        /// Writes the flag into the shared configuration object, then persists the whole object
        /// with a new ConfiguracionService. Only calls routed through handle have their errors
        /// caught and logged.
        /// </summary>
        private static void saveConfiguracion(Configuracion configuracion, string isMas)
        {
            configuracion.Listado.IsMenuListadoSAT = isMas;

            IConfiguracionService handle = new ConfiguracionService();
            handle.save(configuracion);
        }
    }
}
