/*
 * Builds a folder path of the form base/CSReporterV3/<subfolder> and creates it on disk when it is
 * missing; the subfolder name comes from ParseTipoCarpeta.parse for the given TipoCarpeta. One
 * overload takes its base from AppPathUtils.AppPathLocal(true), and the other takes it from the
 * caller. Errors are logged rather than thrown.
 */
using System;
using System.IO;
using Common.Loggin;
using Common.src.Enum;

namespace Common.src.Utilerias {
    public class PathBashLocalCSReporterUtils {

        private static string PATHRelacivaCSReporter = "CSReporterV3";

        public static string AppPathCSReporter(TipoCarpeta tipoCarpeta) {
            string directorio = string.Empty;
            try {

                string pathRelactiva = Path.Combine(AppPathUtils.AppPathLocal(true), PATHRelacivaCSReporter);
                directorio = Path.Combine(pathRelactiva, ParseTipoCarpeta.parse(tipoCarpeta));

                if (!Directory.Exists(directorio)) {
                    Directory.CreateDirectory(directorio);
                }

            } catch (Exception ex) {
                LoggerService.LogError("Failed to AppPathCSReporter to directory. | " + ex.Message, TipoLog.LOG_INFO);
            }

            // On failure this is string.Empty if the path could not be built, or the built path if
            // only creating the folder failed.
            return directorio;
        }

        public static string AppPathCSReporter(string pathRelativa, TipoCarpeta tipoCarpeta) {
            string directorio = string.Empty;
            try {

                // The caller's base is used as given. CreateDirectory below makes every missing
                // level of the path, the base included.
                string pathRelactiva = Path.Combine(pathRelativa, PATHRelacivaCSReporter);
                directorio = Path.Combine(pathRelactiva, ParseTipoCarpeta.parse(tipoCarpeta));

                if (!Directory.Exists(directorio)) {
                    Directory.CreateDirectory(directorio);
                }

            } catch (Exception ex) {
                LoggerService.LogError("Failed to AppPathCSReporter to directory. | " + ex.Message, TipoLog.LOG_INFO);
            }

            return directorio;
        }
    }
}
