/*
 * Spells out an amount in Spanish words. numeroALetras first normalises the text to two decimals,
 * turns a minus sign into a "Menos" prefix and rejects zero. ConvertToWords then splits whole
 * units from cents. ConvertWholeNumber recurses over groups of thousands, millions and a third
 * tier, and hands three-, two- and one-digit pieces to its hundreds branch, tens and ones. Groups
 * made only of zeros produce no words because they parse as zero. Most internal failures are
 * swallowed and yield empty text.
 */
using System;

namespace Common.src.Utilerias
{
    public class ValorNumeroAPalabra
    {
        /*
        *Convertir numero a letras
        * @param:number--Numero a convertir
        */
        public static string numeroALetras(string number)
        {
            string tmp = "";
            try
            {
                //Se transforma a double para propósitos de analizar la cadena
                number = Convert.ToDouble(number).ToString("0.00");

                //Si el número es positivo el texto no cambia nada
                if (number.Contains("-"))
                {
                    // The sign becomes the prefix and is cut off: "-12.50" continues as "12.50".
                    tmp = "Menos ";
                    number = number.Substring(1, number.Length - 1);
                }

                //Luego de convertir número a letras, si número es igual a zero lanza error
                if (Convert.ToDouble(number) == 0)
                {
                    //error
                    throw new Exception();
                }

                //En otro caso, regresa con un texto predefinido la cadena
                return tmp + ConvertToWords(number);
            }
            catch (Exception ex)
            {
                // Every failure, including zero and unparsable input, resurfaces as a plain
                // Exception with only the original message; the original type and stack trace are
                // not carried over.
                throw new Exception(ex.Message);
            }
        }

        /*Metodo auxiliar para la conversión de número a letras
        * @param numb--cadena a convertir de número a letras
        */
        public static String ConvertToWords(String numb)
        {
            String val = "";
            String wholeNo = numb;
            String decNo = "";
            String andStr = "";
            String decWords = "";
            String endStr = "";

            try
            {
                int decimalPlace = numb.IndexOf(".");
                // When no period is found, the whole string is treated as the integer part.
                if (decimalPlace > 0)
                {
                    wholeNo = numb.Substring(0, decimalPlace);
                    decNo = numb.Substring(decimalPlace + 1);
                    // Zero cents add nothing, so "1.00" yields "Un" followed by the spaces of the
                    // empty format slots.
                    if (Convert.ToInt32(decNo) > 0)
                    {
                        andStr = "Con";
                        endStr = "Centavos " + endStr;
                        // Cents are read as a number: "50" gives " Cincuenta", "05" gives
                        // " Cinco".
                        decWords = " " + ConvertWholeNumber(decNo);
                    }
                }
                // "1234.50" gives "Un Mil Doscientos Treinta Cuatro Con Cincuenta Centavos ", with
                // a trailing space taken from endStr.
                val = String.Format("{0} {1}{2} {3}", ConvertWholeNumber(wholeNo).Trim(), andStr, decWords, endStr);
            }
            catch
            {
                // A parse failure here is swallowed and leaves val empty instead of throwing.
                ;
            }
            return val;
        }


        /*
        * Metodo auxiliar para la conversión de número a letras
        * @param:Number--
        */
        public static String ConvertWholeNumber(String Number)
        {
            string word = "";
            try
            {
                bool beginsZero = false;//Empieza con zero
                bool isDone = false;//Test if already translated          

                //Si es o no mayor a 0
                double dblAmt = (Convert.ToDouble(Number));
                // Zero and negative values give no words, which is how groups such as "000" vanish
                // from the recursion.
                if (dblAmt > 0)
                {
                    //Test for zero or digit zero in a nuemric
                    beginsZero = Number.StartsWith("0");

                    // The digit count, leading zeros included, chooses the branch.
                    int numDigits = Number.Length;
                    int pos = 0;
                    String place = "";
                    switch (numDigits)
                    {
                        case 1:
                            word = ones(Number);
                            isDone = true;
                            break;

                        case 2:
                            word = tens(Number);
                            isDone = true;
                            break;

                        case 3:
                            // "150" gives "Ciento Cincuenta" and "100" gives "Cien". For "050",
                            // tens("000") is null and concatenates as empty, leaving "Cincuenta".
                            word = (Number.StartsWith("1") && Number.Substring(1) != "00" ? "Ciento" : tens(Number.Substring(0, 1) + "00")) + " " + ConvertWholeNumber(Number.Substring(1));
                            isDone = true;
                            break;

                        case 4:
                        case 5:
                        case 6:
                            // pos is the length of the leading group: 4, 5 and 6 digits give 1, 2
                            // and 3. The million and third-tier cases below give the same sizes
                            // for 7–9 and 10–12 digits.
                            pos = (numDigits % 4) + 1;
                            place = " Mil ";
                            break;

                        case 7:
                        case 8:
                        case 9:
                            pos = (numDigits % 7) + 1;
                            place = " Millón ";
                            break;

                        case 10:
                        case 11:
                        case 12:
                            pos = (numDigits % 10) + 1;
                            place = " Bilion ";
                            break;

                        // Numbers longer than 12 digits give an empty result.
                        default:
                            isDone = true;
                            break;
                    }

                    if (!isDone)
                    { //if transalation is not done continue...		                               
                        // The halves are compared as text, so "000000" is not "0" and the place
                        // name stays: "1000000" gives "Un Millón".
                        if (Number.Substring(0, pos) != "0" && Number.Substring(pos) != "0")
                        {
                            try
                            {
                                word = ConvertWholeNumber(Number.Substring(0, pos)) + place + ConvertWholeNumber(Number.Substring(pos));
                            }
                            catch
                            {
                                ;
                            }
                        }
                        else
                        {
                            // Taken when either half is exactly "0"; this branch leaves out the
                            // place name.
                            word = ConvertWholeNumber(Number.Substring(0, pos)) + ConvertWholeNumber(Number.Substring(pos));
                        }

                        //ignore digit grouping names
                        if (word.Trim().Equals(place.Trim())) word = "";
                    }
                }
            }
            catch
            {
                ;
            }

            // Trimming removes the spaces that come from empty pieces and from padded place names.
            return word.Trim();
        }//End methods ConvertWholeNumber


        /*
         * Metodo auxiliar para convertir número a letras
         */
        public static String tens(String Number)
        {
            // Non-numeric text throws here; inside ConvertWholeNumber that exception is caught and
            // gives empty words.
            int _Number = Convert.ToInt32(Number);
            String name = null;
            switch (_Number)
            {

                case 10:
                    name = "Diez";
                    break;
                case 11:
                    name = "Once";
                    break;
                case 12:
                    name = "Doce";
                    break;
                case 13:
                    name = "Trece";
                    break;
                case 14:
                    name = "Catorce";
                    break;
                case 15:
                    name = "Quince";
                    break;
                case 16:
                    name = "Dieciseis";
                    break;
                case 17:
                    name = "Diecisiete";
                    break;
                case 18:
                    name = "Dieciocho";
                    break;
                case 19:
                    name = "Diecinueve";
                    break;
                case 20:
                    name = "Veinte";
                    break;
                case 30:
                    name = "Treinta";
                    break;
                case 40:
                    name = "Cuarenta";
                    break;
                case 50:
                    name = "Cincuenta";
                    break;
                case 60:
                    name = "Sesenta";
                    break;
                case 70:
                    name = "Setenta";
                    break;
                case 80:
                    name = "Ochenta";
                    break;
                case 90:
                    name = "Noventa";
                    break;
                case 100:
                    name = "Cien";
                    break;
                case 200:
                    name = "Doscientos";
                    break;
                case 300:
                    name = "Trescientos";
                    break;
                case 400:
                    name = "Cuatrocientos";
                    break;
                case 500:
                    name = "Quinientos";
                    break;
                case 600:
                    name = "Seiscientos";
                    break;
                case 700:
                    name = "Setecientos";
                    break;
                case 800:
                    name = "Ochocientos";
                    break;
                case 900:
                    name = "Novecientos";
                    break;
                case 1000:
                    name = "Mil";
                    break;
                case 1000000:
                    name = "Millón";
                    break;
                default:
                    // Other positive values combine the tens word and the units word with no "y":
                    // "34" gives "Treinta Cuatro", and "05" gives " Cinco" because tens("00") is
                    // null.
                    if (_Number > 0)
                    {	//Make as 2 digit.
                        name = tens(Number.Substring(0, 1) + "0") + " " + ones(Number.Substring(1));
                    }
                    break;
            }//end of switch
            // Zero and unlisted values return null, which string concatenation treats as empty.
            return name;
        }//End method tens

        /*
        * @param Number
        */
        public static String ones(String Number)
        {
            int _Number = Convert.ToInt32(Number);
            String name = "";
            // Only 1 to 9 have names, with 1 as the short form "Un"; 0 and anything else give an
            // empty string.
            switch (_Number)
            {
                case 1:
                    name = "Un";
                    break;
                case 2:
                    name = "Dos";
                    break;
                case 3:
                    name = "Tres";
                    break;
                case 4:
                    name = "Cuatro";
                    break;
                case 5:
                    name = "Cinco";
                    break;
                case 6:
                    name = "Seis";
                    break;
                case 7:
                    name = "Siete";
                    break;
                case 8:
                    name = "Ocho";
                    break;
                case 9:
                    name = "Nueve";
                    break;
            }//end of switch
            return name;
        }//end mehod ones



        /*
       * @param number
       */
        public static String ConvertDecimals(String number)
        {
            string cd = "";
            string digit = "";
            string engOne = "";

            // Reads the digits one by one, reading 0 as "Cero", so "05" gives " Cero Cinco"; each
            // word gets a leading space, so the result starts with one.
            for (int i = 0; i < number.Length; i++)
            {
                digit = number[i].ToString();
                if (digit.Equals("0"))
                {
                    engOne = "Cero";
                }
                else
                {
                    engOne = ones(digit);
                }
                cd += " " + engOne;
            }
            return cd;
        }
    }

}
