using System;

namespace Common.src.Enum
{
    public class ParseTipoOrigen
    {
        public static string parceTipoOrigenToString(TipoOrigen tipoListado)
        {
            string response = "";
            // WS_CS, DescargaXML and DistrubuccionCSReporter all give "1", and WS_SAT and
            // InformacionLocal give "2". For example, DescargaXML becomes "1", and
            // parceStringToTipoOrigen turns that into WS_CS. A value with no case, such as an
            // integer cast to TipoOrigen, throws.
            switch (tipoListado)
            {
                case TipoOrigen.WS_CS:
                case TipoOrigen.DescargaXML:
                case TipoOrigen.DistrubuccionCSReporter:
                    response = "1";
                    break;

                case TipoOrigen.WS_SAT:
                case TipoOrigen.InformacionLocal:
                    response = "2";
                    break;

                case TipoOrigen.TODOS:
                    response = "";
                    break;

                default:
                    throw new Exception("Listado no permitido");
            }
            return response;
        }

        public static TipoOrigen parceStringToTipoOrigen(string tipoListado)
        {
            TipoOrigen response;
            // Only "1", "2" and "" are accepted. Null or any other string reaches default and
            // throws.
            switch (tipoListado)
            {
                case "1":
                    response = TipoOrigen.WS_CS;
                    break;

                case "2":
                    response = TipoOrigen.WS_SAT;
                    break;

                case "":
                    response = TipoOrigen.TODOS;
                    break;

                default:
                    throw new Exception("Listado no permitido");
            }
            return response;
        }


        /// <summary>
        /// Codes map to labels in the same order as the enum: "1" is CIEC (WS_CS), "2" is e.firma
        /// (FIEL) (WS_SAT). Unknown input returns "" without throwing.
        /// </summary>
        public static string parceStringNumeroToDescripcion(string tipoListado)
        {
            string response = "";
            switch (tipoListado)
            {
                case "1":
                    response = "CIEC";
                    break;

                case "2":
                    response = "e.firma (FIEL)";
                    break;

                case "":
                    response = "TODOS";
                    break;
            }
            return response;
        }

        public static string parseStringDescripcionToNumero(string tipoListado)
        {
            string response = "";
            switch (tipoListado)
            {
                case "CIEC":
                    response = "1";
                    break;

                case "e.firma (FIEL)":
                    response = "2";
                    break;

                case "TODOS":
                    response = "";
                    break;
            }
            return response;
        }
    }
}
