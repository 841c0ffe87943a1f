namespace AccesoDatos.Utilerias
{
    /// <summary>
    /// Fixed values shared by the repositories.
    /// </summary>
    public static class Constantes
    {
        /// <summary>
        /// Ascending sort direction, the default order of the searches.
        /// </summary>
        public const string ASC = "ASC";
    }
}
