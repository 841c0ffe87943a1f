/*
 * Writes a CSV of comprobante models into an existing directory through the data-access layer's
 * specialised writer. A new writer is created on every call, so no state is kept between calls. A
 * null or missing path throws before anything is written, and a null list writes nothing.
 */
using AccesoDatosCSV;
using Common.src.Entidades;
using Common.src.Model.Norvinix;
using Negocio.src.Contratos.CSV;
using System;
using System.IO;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.CSV
{
    public class GeneracionCSVAutomatico : IGeneracionCSVAutomatico<ComprobanteNorvinixModel>
    {
        /// <summary>
        /// Creacion de un CSV generico 
        /// </summary>
        /// <param name="lista"></param>
        /// <param name="pathBase"></param>
        /// <param name="nombreArchivo"></param>
        /// <returns></returns>
        public async Task createCSVAsync(System.Collections.Generic.IEnumerable<ComprobanteNorvinixModel> lista, string pathBase, string nombreArchivo)
        {
            if (pathBase == null) { throw new Exception("La ruta del CSV esta vacia o nula"); }
            if (!Directory.Exists(pathBase)) { throw new Exception("Path base no encontrado"); }
            // Without a name the file is always the same fixed report name, so each such call
            // targets one path. Otherwise the name gets a timestamp suffix to the second.
            string nombreArchivoCSV = nombreArchivo == null
                ? "ReporteAutomatico.csv"
                : nombreArchivo + DateTime.Now.ToString("_ddMMyyyy_HHmmss") + ".csv";
            string pathCSV = Path.Combine(pathBase, nombreArchivoCSV);
            if (lista != null)
            {
                ConfiguracionMetadataExportacionMasivaCrearCSV _configuracionMetadataExportacionMasivaCrearCSV = new ConfiguracionMetadataExportacionMasivaCrearCSV();
                await _configuracionMetadataExportacionMasivaCrearCSV.createCSVEspecializadoAsync(lista, pathCSV);
            }
        }
    }
}
