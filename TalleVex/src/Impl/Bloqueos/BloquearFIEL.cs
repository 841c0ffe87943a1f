/*
 * Blocks the FIEL feature when the license has no LIMITE consumables left, hiding the caller's
 * form while a modal limit notice is shown. Returns true only when that block happened.
 */
using TalleVex.src.Formularios.Notificacion;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Negocio.src.Contratos.DrariVex;

using System.Windows.Forms;
using Negocio;

namespace TalleVex.src.Impl.Bloqueos
{
    public class BloquearFIEL
    {
        static Configuracion configuracion = Startup.Configuracion;
        /// <summary>
        /// este método bloque la funcionalidad de FIEL 
        /// </summary>
        public static bool bloquear(ContainerControl ParentForm,string TOKEN,IContratacionLoginService _contratacionLoginService)
        {
            bool result = false;
            // When IsDesarrollo equals ExtraUtileria.IS_CLAVE, the check is skipped and the method
            // returns false.
            if (configuracion.Extras.IsDesarrollo != ExtraUtileria.IS_CLAVE) {
                int disponibles = _contratacionLoginService.getDisponibles(TipoConsumible.LIMITE, TOKEN, configuracion.Extras.TipoLicenciamiento);
                // Only a count of exactly zero blocks the feature.
                if (disponibles == 0)
                {
                    ParentForm.Visible = false;
                    FormNotificacionLimiteDescarga formLimit = new FormNotificacionLimiteDescarga();
                    // ShowDialog waits until the notice closes, so the parent form stays hidden
                    // for that whole time.
                    formLimit.ShowDialog();
                    ParentForm.Visible = true;
                    result = true;
                }
            }
            return result;
        }

    }
}
