/*
 * Mirrors a source directory tree into a destination. It first recreates every subdirectory under
 * the destination, then copies every file into the matching place, overwriting existing files.
 * Each destination path is built by replacing the source path text with the destination path text
 * inside each path found. Each step catches and logs its own exceptions. A failure ends that
 * step's loop but does not stop the other step or reach the caller.
 */
using System;
using System.IO;
using Common.Loggin;
using Common.src.Enum;

namespace Common.src.Utilerias {
    public class BuildDirectoryUtil {

        public static void BuildDirectoriesAndFilesCurrentDirectoryToAppData(string pathCurrentDirectory, string pathAppData) {

            try {
                LoggerService.LogDebug("pathCurrentDirectory: " + pathCurrentDirectory, TipoLog.LOG_INFO);
                LoggerService.LogDebug("pathAppData: " + pathAppData, TipoLog.LOG_INFO);
                // Folders are built before files are copied, because File.Copy does not create
                // missing parent folders.
                BuildDirectoriesCurrentDirectoryToAppData(pathCurrentDirectory, pathAppData);
                BuildFilesCurrentDirectoryToAppData(pathCurrentDirectory, pathAppData);

            } catch (Exception ex) {
                LoggerService.LogError("Error en crear los directorios y archivos  | BuildDirectoriesAndFilesCurrentDirectoryToAppData | " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        public static void BuildDirectoriesCurrentDirectoryToAppData(string pathCurrentDirectory, string pathAppData) {
            try {
                LoggerService.LogDebug("pathCurrentDirectory: " + pathCurrentDirectory, TipoLog.LOG_INFO);
                LoggerService.LogDebug("pathAppData: " + pathAppData, TipoLog.LOG_INFO);
                // CreateDirectory also builds any missing parent folders. When at least one
                // subfolder exists, the destination root is therefore created as a side effect.
                foreach (string dirPath in Directory.GetDirectories(pathCurrentDirectory, "*", SearchOption.AllDirectories)) {
                    // Replace swaps every occurrence of the source text. For example,
                    // "C:\app\data" with source "C:\app" and destination "D:\copy" becomes
                    // "D:\copy\data".
                    string directory = dirPath.Replace(pathCurrentDirectory, pathAppData);
                    Directory.CreateDirectory(directory);
                }

            } catch (Exception ex) {
                LoggerService.LogError("Error en crear los directorios  | BuildDirectoriesCurrentDirectoryToAppData | " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        public static void BuildFilesCurrentDirectoryToAppData(string pathCurrentDirectory, string pathAppData) {
            try {

                LoggerService.LogDebug("pathCurrentDirectory: " + pathCurrentDirectory, TipoLog.LOG_INFO);
                LoggerService.LogDebug("pathAppData: " + pathAppData, TipoLog.LOG_INFO);
                // The "*.*" pattern with AllDirectories picks up files at every depth, including
                // those in the source root.
                foreach (string newPath in Directory.GetFiles(pathCurrentDirectory, "*.*", SearchOption.AllDirectories)) {
                    string file = newPath.Replace(pathCurrentDirectory, pathAppData);
                    // Passing true overwrites a destination file that already exists. An exception
                    // on one file skips all the files after it.
                    File.Copy(newPath, file, true);
                }

            } catch (Exception ex) {
                LoggerService.LogError("Error en crear los directorios  | BuildFilesCurrentDirectoryToAppData | " + ex.Message, TipoLog.LOG_INFO);
            }
        }

    }
}
