/*
 * Writes CSV files with CsvHelper: a comma-delimited export of MetadataExportationMasiva records,
 * a pipe-delimited export of ComprobanteNorvinixModel records, and a "~"-delimited file holding
 * only the MetadatoSAT header. Each method overwrites the target as UTF-8 and writes the
 * auto-mapped header. The two export methods then write one row per item, ending each row with
 * NextRecord before the final flush.
 */
using Common.Loggin;
using Common.src.Contractos.AccesoDatos.CSV.CREATE;
using Common.src.Entidades;
using Common.src.Enum;
using CsvHelper;
using CsvHelper.Configuration;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;


namespace AccesoDatosCSV
{
    public class ConfiguracionMetadataExportacionMasivaCrearCSV : IConfiguracionMetadataExportacionMasivaCrearCSV, IConfiguracionCreateCSV<MetadataExportationMasiva>
    {
        public async Task createCSVAsync(IEnumerable<MetadataExportationMasiva> lista, string pathCSV)
        {
                
            

            // The false argument makes the writer replace an existing file instead of appending to
            // it, and Encoding.UTF8 makes StreamWriter write a byte-order mark first.
            using (StreamWriter writer = new StreamWriter(pathCSV, false, Encoding.UTF8))
            using(var csv = new CsvWriter(writer))
            {
               csv.Configuration.HasHeaderRecord = true;
               csv.Configuration.AutoMap<MetadataExportationMasiva>();
               csv.WriteHeader<MetadataExportationMasiva>();
               // WriteHeader only writes the field names, so this call ends the header line and
               // lets the first record start on its own line.
               await csv.NextRecordAsync();

               // The list is enumerated once. If it is null, the loop throws after the header is
               // already written, and the file is left holding only the header.
               foreach (var record in lista)
               {
                   csv.WriteRecord<MetadataExportationMasiva>(record);
                   await csv.NextRecordAsync();
               }
               writer.Flush();
            }
        }


        public async Task createCSVEspecializadoAsync(IEnumerable<Common.src.Model.Norvinix.ComprobanteNorvinixModel> lista, string pathCSV)
        {

            using (StreamWriter writer = new StreamWriter(pathCSV, false, Encoding.UTF8))
            using (var csv = new CsvWriter(writer))
             {
                    csv.Configuration.HasHeaderRecord = true;
                    // Any field that contains "|", a quote or a line break is wrapped in quotes.
                    // Quotes inside such a field are escaped with a backslash instead of being
                    // doubled.
                    csv.Configuration.Delimiter = "|" ;
                    csv.Configuration.Quote = '"';
                    csv.Configuration.Escape = '\\';
                    csv.Configuration.AutoMap<Common.src.Model.Norvinix.ComprobanteNorvinixModel>();
                    // CsvHelper writes a double with 17 digits (8526.58 as 8526.5799999999999); "R"
                    // writes the shortest text that reads back as the same amount.
                    csv.Configuration.TypeConverterOptionsCache.GetOptions<double>().Formats = new[] { "R" };
                    csv.WriteHeader<Common.src.Model.Norvinix.ComprobanteNorvinixModel>();
                    await csv.NextRecordAsync();

                    try
                    {
                        foreach (var record in lista)
                        {
                            csv.WriteRecord<Common.src.Model.Norvinix.ComprobanteNorvinixModel>(record);
                            await csv.NextRecordAsync();
                        }
                    }catch (Exception) {
                       throw;
                    }
                    

                    writer.Flush();
              }
        }

        /// <summary>
        /// Produces a layout template: the MetadatoSAT column names with no data rows.
        /// </summary>
        public void createLayoutCSV(string pathCSV)
        {

            using (StreamWriter writer = new StreamWriter(pathCSV, false, Encoding.UTF8))
            using (var csv = new CsvWriter(writer))
            {
                csv.Configuration.Delimiter = "~";
                csv.Configuration.HasHeaderRecord = true;
                csv.Configuration.AutoMap<Common.src.Model.Metadata.MetadatoSAT>();
                csv.WriteHeader<Common.src.Model.Metadata.MetadatoSAT>();
                // This call completes before the flush and dispose below run.
                csv.NextRecord();
                writer.Flush();
            }

        }

       



    }
}
