/*
 * Finds the newest installer on an HTTP directory listing and reports whether it is newer than a
 * given version. ListarDirectorioHttp downloads the listing page, through a proxy when configured,
 * and extracts the visible names of links ending in msi. ExisteActualizacion reads a three-part
 * version from each "CSReporter<major>.<minor>.<patch>.msi" name and keeps the highest one. It
 * returns that file name, or "" when nothing beats the version passed in.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;

namespace TalleVex.src.Utilerias
{
    public class BuscarActualizacion
    {
        public Version ultimaVersion;

        private static string PathDescargas = PathBashLocalCSReporterUtils.AppPathCSReporter(TipoCarpeta.Descargas);

        /// <summary>
        /// Errors are swallowed, so a failed request or unreadable response returns whatever was
        /// collected, normally an empty list, and the caller cannot tell that apart from a listing
        /// with no installers.
        /// </summary>
        public static List<string> ListarDirectorioHttp(string url, Configuracion configuracion)
        {
            List<string> list = new List<string>();
            try
            {
                var httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                // Only the exact string "True" enables the proxy; a value such as "true" sends the
                // request directly.
                if (configuracion.Proxy.IsProxy == "True")
                {
                    string Host = "";
                    int Port = 0;
                    Host = configuracion.Proxy.Host;
                    Port = configuracion.Proxy.getPortInt();
                    IWebProxy proxy = new System.Net.WebProxy(Host, Port);
                    httpWebRequest.Proxy = proxy;
                }
                using (var httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse())
                {
                    using (var streamReader = new StreamReader(httpWebResponse.GetResponseStream()))
                    {
                        string input = streamReader.ReadToEnd();
                        // The regex's '.' does not match newlines, so each match stays within one
                        // line. The text is taken between the first '>' and the last '<' instead
                        // of from the name group. For example, <a href="x">CSReporter3.2.1.msi</a>
                        // yields "CSReporter3.2.1.msi".
                        Regex regex = new Regex("<a href=\".*\">(?<name>.*).msi</a>");
                        MatchCollection matchCollection = regex.Matches(input);
                        if (matchCollection.Count > 0)
                        {
                            foreach (Match item in matchCollection)
                            {
                                if (item.Success)
                                {
                                    string match = item.ToString();
                                    match = match.Substring(match.IndexOf(">") + 1);
                                    match = match.Substring(0, match.LastIndexOf("<"));
                                    list.Add(match.Trim());
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return list;
        }

        /// <summary>
        /// version_ must have at least three dot-separated parts, because they are indexed after
        /// the loop outside any try. If those parts are not numeric, every candidate's comparison
        /// throws and is skipped, and the result is "".
        /// </summary>
        public static string ExisteActualizacion(string direccionActualizacion, string version_, Configuracion configuracion)
        {
            List<string> list = new List<string>();
            list = ListarDirectorioHttp(direccionActualizacion, configuracion);
            string[] versionMasAlta = version_.Split('.');
            foreach (string item in list)
            {
                try
                {
                    // Strips the prefix and the last four characters. For example,
                    // "CSReporter3.10.0.msi" becomes "3.10.0". A name shorter than the prefix
                    // throws and is skipped.
                    string text = item.Substring("CSReporter".Length);
                    text = text.Remove(text.Length - 4, 4);
                    string[] versionInstalador = text.Split('.');
                    // Compares major, then minor, then patch as integers, so 3.10.0 beats 3.9.0.
                    // Copying into versionMasAlta keeps the running maximum, and names that fail to parse
                    // are skipped by the catch.
                    if (versionInstalador.Length == 3 && (int.Parse(versionMasAlta[0]) < int.Parse(versionInstalador[0]) || (int.Parse(versionMasAlta[0]) == int.Parse(versionInstalador[0]) && int.Parse(versionMasAlta[1]) < int.Parse(versionInstalador[1])) || (int.Parse(versionMasAlta[0]) == int.Parse(versionInstalador[0]) && int.Parse(versionMasAlta[1]) == int.Parse(versionInstalador[1]) && int.Parse(versionMasAlta[2]) < int.Parse(versionInstalador[2]))))
                    {
                        // Copies the installer's own strings, so leading zeros such as "02" are
                        // kept in the returned name.
                        versionMasAlta[0] = versionInstalador[0];
                        versionMasAlta[1] = versionInstalador[1];
                        versionMasAlta[2] = versionInstalador[2];
                    }
                }
                catch (Exception)
                {
                }
            }
            // Compares strings with the untouched input. If no candidate was higher,
            // versionMasAlta still holds the same parts and "" is returned. For example, with
            // input "3.2.1" and candidates 3.10.0 then 3.9.5, the maximum becomes 3.10.0, because
            // 2 < 10, and 3.9.5 loses, because 10 > 9. The method returns "CSReporter3.10.0.msi".
            string[] original = version_.Split('.');
            if (original[0] == versionMasAlta[0] && original[1] == versionMasAlta[1] && original[2] == versionMasAlta[2])
            {
                return "";
            }
            return "CSReporter" + versionMasAlta[0] + "." + versionMasAlta[1] + "." + versionMasAlta[2] + ".msi";
        }
    }
}
