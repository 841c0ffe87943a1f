using Common.src.Entidades;

namespace Common.src.Contractos.AccesoDatos.CSV.CREATE
{
    /// <summary>
    /// Writes the metadata CSV of a mass export.
    /// </summary>
    public interface IConfiguracionMetadataExportacionMasivaCrearCSV : IConfiguracionCreateCSV<MetadataExportationMasiva>
    {
    }
}
