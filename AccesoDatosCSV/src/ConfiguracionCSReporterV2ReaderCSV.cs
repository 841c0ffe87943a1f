/*
 * Loads a CSV file into a list of MetadataCSRV2 records with CsvHelper and treats every line,
 * including the first, as data. If the file is missing, or if reading or mapping fails, a plain
 * Exception is thrown; a read or mapping failure is logged first.
 */
using Common.Loggin;
using Common.src.Contractos.AccesoDatos;
using Common.src.Enum;
using CsvHelper.Configuration;
using CsvHelper;
using System;
using System.IO;
using System.Linq;
using Common.src.Entidades;
using System.Collections.Generic;

namespace AccesoDatosCSV
{
    public class ConfiguracionCSReporterV2ReaderCSV : IConfiguracionCSReporterV2ReaderCSV, IConfiguracionReaderCSV<MetadataCSRV2>
    {
        public IEnumerable<MetadataCSRV2> readCSV(string pathSCV)
        {
            IEnumerable<MetadataCSRV2> lista = null;
            
            if(File.Exists(pathSCV))
            {
                try
                {
                    using (TextReader reader = new StreamReader(pathSCV))
                    using (CsvReader csv = new CsvReader(reader))
                    {   
                        csv.Configuration.HasHeaderRecord = false;
                        // GetRecords is lazy, so ToList must read every row while the reader is
                        // still open. Returning the bare enumerable would mean reading after the
                        // using blocks have disposed the reader.
                        lista = csv.GetRecords<MetadataCSRV2>().ToList();
                    }
                }
                catch (Exception ex)
                {
                    LoggerService.LogError("Error al leer y mapear el CSV: " + ex.Message, TipoLog.LOG_INFO);
                    throw new Exception(ex.Message);
                }
            } else
            {
               throw new Exception("El archivo no existe");
            }

            return lista;
        }



    }
}
