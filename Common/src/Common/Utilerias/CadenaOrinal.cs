/*
 * Applies an XSLT stylesheet file to an XML file and returns the resulting text, either for the
 * TimbreFiscalDigital element alone or for the whole document. Both methods first check that the
 * two files exist. Every failure, these checks included, is wrapped in an Exception prefixed
 * "Error al generar cadena original.  | ".
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Xsl;

namespace Common.Utilerias
{
    public class CadenaOrinal
    {

        public static string getCadenaOriginalTimbreFiscal(string pathXml, string pathXslt)
        {
            string retorno = "";
            StringWriter sw = new StringWriter();

            TextReader tr = null;

            try
            {
                if (!File.Exists(pathXml))
                {
                    throw new Exception("Error en encontrar la ruta del XML");
                }
                if (!File.Exists(pathXslt))
                {
                    throw new Exception("Error en encontrar la ruta del xlsx");
                }


                XmlDocument xmlDocument = new XmlDocument();

                xmlDocument.Load(pathXml);

                // Takes the first element with this name in the TimbreFiscalDigital namespace. If
                // there is none, the indexer yields null and the next line throws, and the catch
                // wraps that like any other error.
                XmlNode node = xmlDocument.GetElementsByTagName("TimbreFiscalDigital", "http://www.sat.gob.mx/TimbreFiscalDigital")[0];

                // Only this node's markup is transformed, so the stylesheet sees
                // TimbreFiscalDigital as its root rather than the whole document.
                tr = new StringReader(node.OuterXml);
                XmlReader xmlReader = XmlReader.Create(tr);

                XslCompiledTransform xslt = new XslCompiledTransform();
                xslt.Load(pathXslt);

                xslt.Transform(xmlReader, null, sw);

                // The result is trimmed here, unlike in getCadenaOriginalCFDI, which returns the
                // transform output with any surrounding whitespace.
                retorno = sw.ToString().Trim();



            }
            catch (Exception ex)
            {

                throw new Exception("Error al generar cadena original.  | " + ex.Message);
            }
            finally
            {
                tr?.Close();
                tr?.Dispose();
                sw.Close();
                sw.Dispose();
            }

            return retorno;
        }


        public static string getCadenaOriginalCFDI(string pathXml, string pathXslt)
        {

            string retorno = "";
            StringWriter sw = new StringWriter();

            try
            {
                if (!File.Exists(pathXml))
                {
                    throw new Exception("Error en encontrar la ruta del XML");
                }
                if (!File.Exists(pathXslt))
                {
                    throw new Exception("Error en encontrar la ruta del xlsx");
                }


                XslCompiledTransform xslt = new XslCompiledTransform();
                xslt.Load(pathXslt);
                // This Transform overload reads the XML straight from its path, so the whole
                // document is the input.
                xslt.Transform(pathXml, null, sw);
                retorno = sw.ToString();



            }
            catch (Exception ex)
            {

                throw new Exception("Error al generar cadena original.  | " + ex.Message);
            }
            finally
            {

                sw.Close();
                sw.Dispose();
            }


            return retorno;
        }
    }
}
