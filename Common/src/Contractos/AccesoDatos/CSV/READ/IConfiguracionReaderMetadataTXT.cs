using Common.src.Model.Metadata.Common.src.Entidades.Metadatos;
using System.Collections.Generic;

namespace Common.src.Contractos.AccesoDatos.CSV.READ
{
    /// <summary>
    /// Reads the metadata text file of a SAT download (see ConfiguracionReaderMetadataTXT).
    /// </summary>
    public interface IConfiguracionReaderMetadataTXT
    {
        IEnumerable<MetadataFIEL> readCSV(string pathCSV);
    }
}
