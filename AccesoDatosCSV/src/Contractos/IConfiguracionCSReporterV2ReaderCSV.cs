using Common.src.Entidades;

namespace Common.src.Contractos.AccesoDatos
{
    /// <summary>
    /// Reads the metadata CSV of a CSReporter V2 export.
    /// </summary>
    public interface IConfiguracionCSReporterV2ReaderCSV : IConfiguracionReaderCSV<MetadataCSRV2>
    {
    }
}
