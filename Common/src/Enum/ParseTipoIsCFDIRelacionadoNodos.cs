namespace Common.src.Enum
{
    /// <summary>
    /// Reads the number kept in the IsCFDI_Relacionado column ("1" yes, "2" no, as IsNodosCFDI writes it)
    /// as the TipoIsCFDIRelacionadoNodos name shown in the listados.
    /// </summary>
    public class ParseTipoIsCFDIRelacionadoNodos
    {
        public static string parseStringNumeroToDescripcion(string numero)
        {
            string descripcion = "";
            switch (numero)
            {
                case "1":
                    descripcion = TipoIsCFDIRelacionadoNodos.SI.ToString();
                    break;
                case "2":
                    descripcion = TipoIsCFDIRelacionadoNodos.NO.ToString();
                    break;
            }
            return descripcion;
        }
    }
}
