using System.Data;

namespace Common.DataBases
{
    /// <summary>
    /// Builds the connection for the configured engine (see DBConnection).
    /// </summary>
    public interface IDBConnection
    {
        IDbConnection GetConnection();
        string GetConnectionPathString();
    }
}
