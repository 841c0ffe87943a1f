using System;

namespace Common.src.Utilerias
{
    public class AppPathUtils
    {
        /// <summary>
        /// Per-user local application data folder. It ends with the directory separator (a
        /// backslash on Windows) unless backSlash is false.
        /// </summary>
        public static string AppPathLocal(bool backSlash = true)
        {
            string pathLocal = Environment.GetFolderPath
                (Environment.SpecialFolder.LocalApplicationData);

            if (backSlash)
            {
                pathLocal += System.IO.Path.DirectorySeparatorChar;
            }
            return pathLocal;
        }

        public static string replaceFormatoXMLDoble(string path)
        {
            string pathVerificado = "";
            if (path != null)
            {
                // ".xml.xml" and ".XML.XML" both become lowercase ".xml". Mixed pairs such as
                // ".xml.XML" are left alone. Null gives "".
                pathVerificado = path.Replace(".xml.xml", ".xml").Replace(".XML.XML", ".xml");
            }
            return pathVerificado;
        }
    }
}
