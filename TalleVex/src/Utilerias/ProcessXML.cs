/*
 * Opens an existing XML file with its associated program and shows a not-found message when the
 * file is missing. Launch errors are reported in a message box and the log instead of being
 * thrown.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Common;
using Common.src.IO;
using Common.Loggin;

namespace TalleVex.src.Utilerias
{
    public class ProcessXML : IProcessXML
    {
        private readonly IFileService _file;
        /// <summary>
        /// A null file service is replaced by a new FileService.
        /// </summary>
        public ProcessXML(IFileService file = null)
        {
            _file = file ?? new FileService();
        }

        public void open(string pathXML)
        {
            try
            {
                if (_file.Exists(pathXML))
                {
                    Process.Start(pathXML);
                }
                else
                {
                    MessageBox.Show("XML no encontrado");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error en encontrar el archivo | Mensaje: " + ex.Message);
                LoggerService.LogError("Error en encontrar el archivo | Mensaje: " + ex.Message);
            }
        }
    }
}
