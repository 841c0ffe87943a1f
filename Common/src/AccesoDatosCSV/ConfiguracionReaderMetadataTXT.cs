/*
 * Reads a tilde-delimited text file with a header row and returns it as a list of MetadataFIEL
 * records, using CsvHelper. A missing file is reported before parsing begins. Any failure while
 * reading or mapping is logged and rethrown as a new Exception that carries only the original
 * message.
 */
using Common.src.Contractos.AccesoDatos.CSV.READ;
using Common.src.Enum;
using Common.src.Model.Metadata.Common.src.Entidades.Metadatos;
using Common.src.Model.Metadata;
using Common.Loggin;
using CsvHelper.Configuration;
using CsvHelper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace AccesoDatosCSV
{
    public class ConfiguracionReaderMetadataTXT : IConfiguracionReaderMetadataTXT
    {
        public IEnumerable<MetadataFIEL> readCSV(string pathCSV)
        {

            IEnumerable<MetadataFIEL> records = null;
            // This check sits outside the try, so a missing file throws at once and is not logged.
            if (!File.Exists(pathCSV))
            {
                throw new Exception("El archivo no existe");
            }
            try
            { 
                using (TextReader fileReader = new StreamReader(pathCSV))
                {
                    using (var csv = new CsvReader(fileReader))
                    {
                        // Setting HeaderValidated, MissingFieldFound and BadDataFound to null
                        // turns those checks off, so mismatched headers, short rows and malformed
                        // fields do not throw.
                        csv.Configuration.HeaderValidated = null;
                        csv.Configuration.Quote = '"';
                        csv.Configuration.MissingFieldFound = null;
                        csv.Configuration.Escape = '\\';
                        csv.Configuration.IgnoreBlankLines = true;
                        csv.Configuration.LineBreakInQuotedFieldIsBadData = true;
                        csv.Configuration.HasHeaderRecord = true;
                        csv.Configuration.Delimiter = "~";
                        csv.Configuration.BadDataFound = null;
                        csv.Configuration.RegisterClassMap<MetadataFIELMap>();
                        csv.Configuration.AutoMap<MetadataFIEL>();
                        // ToList reads every row now, while the reader and the file are still
                        // open; a lazy sequence returned past the using blocks could no longer be
                        // enumerated.
                        records = csv.GetRecords<MetadataFIEL>().ToList();
                    }

                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error al leer y mapear el TXT de los metadatos: " + ex.Message, TipoLog.LOG_INFO);
                throw new Exception(ex.Message);
            }
            return records;
        }

    }
}
