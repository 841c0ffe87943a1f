/*
 * Picks an XSLT stylesheet by document version and passes it, with the XML path, to CadenaOrinal.
 * The result returned is the transformed text, not a path. Stylesheets sit under fixed subfolders
 * of pathXLSTXDir. Both methods build every candidate path first but read only the chosen one. A
 * version outside the listed cases throws before any file is touched.
 */
using System;
using System.IO;

namespace Common.Utilerias.CadenaOriginalExtractor
{
    public class CadenaOriginalFactory
    {

        public static string extratorCadenaOriginalTimbreFiscal(string pathXLSTXDir, string version, string pathXMl)
        {

            string pathCadenaOriginal = "";

            // Path.Combine keeps the backslashes inside the relative part, so pathXLSTXDir
            // "C:\xslt" gives "C:\xslt\CadenaOriginal\V10\cadenaoriginal_3_2.xslt".
            string pathCadenaOriginalV3_2 = Path.Combine(pathXLSTXDir, "CadenaOriginal\\V10\\cadenaoriginal_3_2.xslt");
            string pathCadenaOriginalV3_3 = Path.Combine(pathXLSTXDir, "CadenaOriginal\\V11\\cadenaoriginal_3_3.xslt");


            // Versions 3.2, 4.0 and 1.0 use the 3.2 stylesheet, and 3.3 and 2.0 use the 3.3 one.
            // Matching is exact, so "3.30" or a null version reaches the default and throws.
            switch (version)
            {
                case "3.2":
                    pathCadenaOriginal = CadenaOrinal.getCadenaOriginalTimbreFiscal(pathXMl, pathCadenaOriginalV3_2);
                    break;
                case "3.3":
                    pathCadenaOriginal = CadenaOrinal.getCadenaOriginalTimbreFiscal(pathXMl, pathCadenaOriginalV3_3);
                    break;
                case "4.0":
                    pathCadenaOriginal = CadenaOrinal.getCadenaOriginalTimbreFiscal(pathXMl, pathCadenaOriginalV3_2);
                    break;
                case "1.0":
                    pathCadenaOriginal = CadenaOrinal.getCadenaOriginalTimbreFiscal(pathXMl, pathCadenaOriginalV3_2);
                    break;
                case "2.0":
                    pathCadenaOriginal = CadenaOrinal.getCadenaOriginalTimbreFiscal(pathXMl, pathCadenaOriginalV3_3);
                    break;

                default:
                    throw new Exception("Versión del comprobante no soportado");
            }

            return pathCadenaOriginal;

        }
        public static string extratorCadenaOriginalCFDI(string pathXLSTXDir, string version, string pathXMl)
        {

            string pathCadenaOriginal = "";

            string pathCadenaOriginalV3_2 = Path.Combine(pathXLSTXDir, "CadenaOriginal\\V10\\cadenaoriginal_3_2.xslt");
            string pathCadenaOriginalV3_3 = Path.Combine(pathXLSTXDir, "CadenaOriginal\\V11\\cadenaoriginal_3_3.xslt");
            string pathCadenaOriginalV4_0 = Path.Combine(pathXLSTXDir, "CadenaOriginal\\V12\\cadenaoriginal_4_0.xslt");


            switch (version)
            {
                case "3.2":
                    pathCadenaOriginal = CadenaOrinal.getCadenaOriginalCFDI(pathXMl, pathCadenaOriginalV3_2);
                    break;
                case "3.3":
                    pathCadenaOriginal = CadenaOrinal.getCadenaOriginalCFDI(pathXMl, pathCadenaOriginalV3_3);
                    break;
                // Here 4.0 has its own stylesheet under V12, while 1.0 and 2.0 reuse the 3.2 and
                // 3.3 stylesheets, as in the method above.
                case "4.0":
                    pathCadenaOriginal = CadenaOrinal.getCadenaOriginalCFDI(pathXMl, pathCadenaOriginalV4_0);
                    break;
                case "1.0":
                    pathCadenaOriginal = CadenaOrinal.getCadenaOriginalCFDI(pathXMl, pathCadenaOriginalV3_2);
                    break;
                case "2.0":
                    pathCadenaOriginal = CadenaOrinal.getCadenaOriginalCFDI(pathXMl, pathCadenaOriginalV3_3);
                    break;

                default:
                    throw new Exception("Versión del comprobante no soportado");
            }

            return pathCadenaOriginal;

        }
    }
}
