namespace SolsaRen
{
    /// <summary>
    /// Interfaz que amplía al CSReporter para cerrar la conexión cada vez que se termina de usar
    /// </summary>
    public interface ICloseableCSReporter :ICSReporter
    {
        /// <summary>
        /// Releases the connection. Call it once the reporter is no longer needed.
        /// </summary>
        void close();
    }
}
