namespace ConsultaEstatusCFDI.Impl.Utils
{
    /// <summary>
    /// Arma los valores de la expresión impresa que se envía al servicio de estatus.
    /// </summary>
    public static class UtilsParametro
    {
        /// <summary>
        /// Un '&amp;' dentro del RFC se envía como entidad para no partir la expresión.
        /// </summary>
        public static string remplaceAmpersom(string valor)
        {
            return (valor ?? "").Replace("&", "&amp;");
        }
    }
}
