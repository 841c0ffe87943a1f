/*
 * Builds a CSV file path under an existing directory and passes the metadata records to the
 * data-access writer, which is created once in the constructor and reused for every call. The path
 * is checked before anything else, so a null or missing directory throws before any file work
 * starts.
 */
using Common.src.Contractos.AccesoDatos.CSV.CREATE;
using AccesoDatosCSV;
using Negocio.src.Contratos.CSV;
using Common.src.Entidades;
using Common.src.Model.Norvinix;
using Negocio.src.Mapping;
using System.IO;
using System;

namespace Negocio.src.Servicio.CSV
{


    /// <summary>
    /// Service para el registo y generacion del CSV
    /// </summary>
    public class ConfiguracionExportacionMasivaCrearCSVService
    {
        private readonly IConfiguracionMetadataExportacionMasivaCrearCSV _configuracionMetadataExportacionMasivaCrearCSV;

        public ConfiguracionExportacionMasivaCrearCSVService()
        {
            _configuracionMetadataExportacionMasivaCrearCSV = new ConfiguracionMetadataExportacionMasivaCrearCSV();
        }

        public async System.Threading.Tasks.Task createCSVAsync(System.Collections.Generic.IEnumerable<MetadataExportationMasiva> lista,string pathBase,string nombreArchivo)
        {
            if(pathBase == null) { throw new Exception("La ruta del CSV esta vacia o nula"); }
            if(!Directory.Exists(pathBase)) { throw new Exception("Path base no encontrado"); }
            // A given name gets a suffix of day, month, four-digit year, then 24-hour hours,
            // minutes and seconds. A null name always maps to the same fixed file, so repeated
            // calls target one path.
            string nombreArchivoCSV = nombreArchivo == null 
                ? "NoDisponible.csv" 
                : nombreArchivo + DateTime.Now.ToString("_ddMMyyyy_HHmmss")+".csv";
            string pathCSV = Path.Combine(pathBase,nombreArchivoCSV);
            // A null list writes nothing and raises no error, although the path checks have
            // already run.
            if(lista != null)
            {
                await _configuracionMetadataExportacionMasivaCrearCSV.createCSVAsync(lista, pathCSV);
            }

        }

    }
}
