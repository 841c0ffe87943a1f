namespace Common.src.Enum
{
    /// <summary>
    /// Reads the number kept in the IsBlackList column ("1" yes, "2" no, as the mappers write it)
    /// as the TipoIsBlackList name shown in the listados.
    /// </summary>
    public class ParseTipoIsBlackList
    {
        public static string parseStringNumeroToDescripcion(string numero)
        {
            string descripcion = "";
            switch (numero)
            {
                case "1":
                    descripcion = TipoIsBlackList.SI.ToString();
                    break;
                case "2":
                    descripcion = TipoIsBlackList.NO.ToString();
                    break;
            }
            return descripcion;
        }
    }
}
