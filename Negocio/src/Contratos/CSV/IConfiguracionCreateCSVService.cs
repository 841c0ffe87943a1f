/*
 * Generic CSV writer taking items, a base path and a file name. The mass-export variant fixes the
 * items to MetadataExportationMasiva and adds a specialised writer over ComprobanteModel.
 */
using Common.src.Entidades;
using Common.src.Model;
using System.Collections.Generic;
using System.Threading.Tasks;
namespace Negocio.src.Contratos.CSV
{
    public interface IConfiguracionCreateCSVService<T>
    {
        Task createCSVAsync(IEnumerable<T> lista, string pathBase, string nombreArchivo);
    }

    public interface IConfiguracionExportacionMasivaCrearCSVService : IConfiguracionCreateCSVService<MetadataExportationMasiva>
    {
        Task createCSVEspecializadoAsync(IEnumerable<ComprobanteModel> lista, string pathCSV, string nombreArchivo);
    }
}
