using System;
using System.Collections.Generic;
using System.IO;

using System.IO.Compression;
using Common.src.Utilerias;
using Common.Loggin;

namespace Common.src.IO.FileStream.CSV
{
    /// <summary>
    /// Collects raw text lines from CSV files without splitting them into fields.
    /// </summary>
    public class FileCSVManagerServiceProvider : FileCSVManagerService
    {

        private List<string> _listData = null;

        public FileCSVManagerServiceProvider()
        {
            this._listData = new List<string>();
        }

        /**
         * Se realiza una lectura mediante filestream. |Like Python|
         * Apartir de una ruta dinamica al archivo CSV
         * obtenemos los datos del CSV
        */
        public void loadFile(string filePath, string delimeter = ",")
        {

            // Only null is rejected here. An empty or missing path fails inside File.OpenRead.
            if (filePath == null) throw new ArgumentNullException("La ruta especificada no éxiste");

            using (StreamReader reader = new StreamReader(File.OpenRead(filePath)))

            while (!reader.EndOfStream)
            {

                // Lines from every call are appended to the same list in file order, blank lines
                // included.
                string line = reader.ReadLine(); // Leea la entidad del CSV

                this._listData.Add(line); // Anex la entidad a la lista

            }

        }

        /// <summary>
        /// Returns the live list, not a copy.
        /// </summary>
        public List<string> getListData()
        {
            return this._listData;
        }

    }
}
