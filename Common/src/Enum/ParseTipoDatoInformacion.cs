using System;

namespace Common.src.Enum
{
    public class ParseTipoDatoInformacion
    {
        public static string  parceParseTipoDatoInformacionToString(TipoDatoInformacion tipoOrigenInformacion)
        {
            string response = "";
            switch(tipoOrigenInformacion){

                case TipoDatoInformacion.XML:
                case TipoDatoInformacion.XMLWS:
                    response = "1";
                    break;

                case TipoDatoInformacion.METADATA:
                case TipoDatoInformacion.VIGENTEWS:
                case TipoDatoInformacion.CANCELADOWS:
                    response = "2";
                    break;     
                
                case TipoDatoInformacion.METADATA_XML:
                    response = "3";
                    break;

                case TipoDatoInformacion.TODOS:
                    response = "";
                    break;

            }

            return response;
        }


        public static TipoDatoInformacion parcStringToParseTipoDatoInformacion(string tipoOrigenInformacion)
        {
            TipoDatoInformacion response;

            switch(tipoOrigenInformacion)
            {
                case "1":
                    response = TipoDatoInformacion.XML;
                    break;

                case "2":
                    response = TipoDatoInformacion.METADATA;
                    break;
                
                 case "3":
                    response = TipoDatoInformacion.METADATA_XML;
                    break;
                
                 default:
                    response = TipoDatoInformacion.TODOS;
                    break;

            }
            return response;
        }

        /// <summary>
        /// Also accepts boolean text, so a flag converted with ToString() works: "True" maps to XML
        /// and "False" to METADATA. Unknown input returns "".
        /// </summary>
        public static string parcStringToStrinDescripcion(string tipoOrigenInformacion)
        {
            string response = "";

            // No case handles null or lowercase "true", so these return "".
            switch (tipoOrigenInformacion)
            {
                case "1":
                    response = "XML";
                    break;
                case "True":
                    response = "XML";
                    break;

                case "2":
                    response = "METADATA";
                    break;
                case "False":
                    response = "METADATA";
                    break;

                case "3":
                    response = "METADATA - XML";
                    break;

                case "":
                    response = "TODOS";
                    break;

            }

            return response;
        }


        /// <summary>
        /// Inverse of parseNumeroToDescripcion; labels must match exactly, including the spaces in
        /// "METADATA - XML".
        /// </summary>
        public static string parcDescripcionToStrinNumero(string TipoDato)
        {
            string response = "";

            switch (TipoDato)
            {
                case "XML":
                    response = "1";
                    break;

                case "METADATA":
                    response = "2";
                    break;

                case "METADATA - XML":
                    response = "3";
                    break;

                case "TODOS":
                    response = "";
                    break;

            }

            return response;
        }

        public static string parcDescripcionToStrinNumeroReportes(string TipoDato)
        {
            string response = "";

            switch (TipoDato)
            {

                case "1":
                    response = "1";
                    break;

                case "2":
                    response = "2";
                    break;

                case "3":
                    response = "2";
                    break;

                case "TODOS":
                    response = "";
                    break;

            }

            return response;
        }



        public static string parcTodosToStrinNumero(string tipoListado)
        {
            string response = "";
            switch (tipoListado)
            {
                case "3":
                    response = "1";
                    break;

                case "5":
                    response = "2";
                    break;

                case "TODOS":
                    response = "";
                    break;

            }

            return response;
        }

        public static string parseNumeroToDescripcion(string tipoOrigenInformacion)
        {
            string response = "";

            // Same mapping as parcStringToStrinDescripcion but without the boolean-text cases, so
            // "True" returns "" here.
            switch (tipoOrigenInformacion)
            {
                case "1":
                    response = "XML";
                    break;

                case "2":
                    response = "METADATA";
                    break;

                case "3":
                    response = "METADATA - XML";
                    break;

                case "":
                    response = "TODOS";
                    break;

            }

            return response;
        }
    }
}
