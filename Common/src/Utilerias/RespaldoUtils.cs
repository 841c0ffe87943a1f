/*
 * Handles backup files: it copies a file into a backup, deletes backups older than 32 days, and
 * reports whether any backup is under 5 days old. Every failure is logged and swallowed, so
 * callers never receive an exception.
 */
using Common.Loggin;
using Common.src.Enum;
using System;
using System.IO;

namespace Common.src.Utilerias
{
    public class RespaldoUtils
    {
        public static void crearRespaldo(string sourceFile, string destFile)
        {
            try
            {
                // File.Copy without the overwrite flag fails when destFile already exists; that
                // failure is only logged.
                File.Copy(sourceFile, destFile);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Archivo no puede copiar al path: " + destFile + " | " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        public static void borrarRespaldo(string folderPath)
        {
            try
            {
                // Only files directly inside folderPath are examined; subfolders are left alone.
                DirectoryInfo foldeInfo = new DirectoryInfo(folderPath);
                FileInfo[] files = foldeInfo.GetFiles();
                for (int i = 0; i < files.Length; i++)
                {
                    // Creation time minus now is negative for past files. Below -32 means the file
                    // was created more than 32 days ago.
                    if ((files[i].CreationTime - DateTime.Now).TotalDays < -32)
                    {
                        File.Delete(files[i].FullName);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en borrar respaldos viejos: " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        public static bool isRespaldoReciente(string folderPath)
        {
            bool reciente = false;
            try
            {
                DirectoryInfo foldeInfo = new DirectoryInfo(folderPath);
                FileInfo[] files = foldeInfo.GetFiles();
                for (int i = 0; i < files.Length; i++)
                {
                    // One file younger than 5 days is enough to return true. An empty folder gives
                    // false, and so does a missing one, through the catch.
                    if ((files[i].CreationTime - DateTime.Now).TotalDays > -5)
                    {
                        reciente = true;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en verificar si el respaldo  actual es reciente o no: " + ex.Message, TipoLog.LOG_INFO);
            }
            return reciente;
        }
    }
}
