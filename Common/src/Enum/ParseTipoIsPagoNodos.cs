namespace Common.src.Enum
{
    /// <summary>
    /// Reads the number kept in the IsPagos column ("1" yes, "2" no, as IsNodosCFDI writes it)
    /// as the TipoIsPagoNodos name shown in the listados.
    /// </summary>
    public class ParseTipoIsPagoNodos
    {
        public static string parseStringNumeroToDescripcion(string numero)
        {
            string descripcion = "";
            switch (numero)
            {
                case "1":
                    descripcion = TipoIsPagoNodos.SI.ToString();
                    break;
                case "2":
                    descripcion = TipoIsPagoNodos.NO.ToString();
                    break;
            }
            return descripcion;
        }
    }
}
