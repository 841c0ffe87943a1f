namespace Common.src.Utilerias
{
    public class FuncionCadenaDerechaIzquierdaUtils
    {
        /*
        *Funcion izquierda de cadena consiste en sacar una cadena apartir de la izquierda
        *@param:cadena--Cadena principal
        *@param:longitud--Longitud a extraerse por la izquierda, 
        */
        public static string cadenaIzquierda(string cadena, int longitud)
        {
            //Verificación de parámetros
            if (longitud < 0) return "";

            //Tamaño mayor que la longitud de la cadena
            if (longitud > cadena.Length) longitud = cadena.Length;

            return cadena.Substring(0, longitud);
        }//Fin de rutina

        /*
        *Funcion derecha de cadena consiste en sacar una cadena apartir de la derecha
        *@param:cadena--Cadena principal
        *@param:longitud--Longitud a extraerse por la derecha, 
        */
        public static string cadenaDerecha(string cadena, int longitud)
        {
            //Verificación de parámetros
            if (longitud < 0) return "";

            //Tamaño mayor que la longitud de la cadena
            if (longitud > cadena.Length) longitud = cadena.Length;

            // Takes the last longitud characters: ("ABCDEF", 2) gives "EF".
            return cadena.Substring(cadena.Length - longitud, longitud);
        }//Fin de rutina

    }
}
