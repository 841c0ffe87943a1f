/*
 * Rewrites a tilde-separated metadata export so that each record's twelve fields are wrapped in
 * double quotes. The result goes to a _bueno.txt file beside the input. sanitizarCSV returns the
 * new path on success and the original path if any step throws, so callers can read whichever path
 * comes back.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Common.src.Utilerias {
    public class SanitizarCSVUtil {
        public static async Task<string> sanitizarCSV(string pathCsvMtetadataSAT)
        {
            /** path final metadata filtado */
            string fullPathOnly = Path.GetDirectoryName(pathCsvMtetadataSAT);
            string namefile = Path.GetFileNameWithoutExtension(pathCsvMtetadataSAT);
            // For C:\d\meta.csv the output path is C:\d\meta_bueno.txt.
            string pathCsvLimpio = Path.Combine(fullPathOnly, namefile + "_bueno.txt");
            // Captures twelve tilde-separated fields, of which the 5th and 12th may be empty. Line
            // breaks right after a tilde are skipped, so a record broken over lines is joined back
            // together. A record must end in \n to match.
            string regexString = "^([^~]+)~[\\r\\n]*([^~]+)~[\\r\\n]*([^~]+)~[\\r\\n]*([^~]+)~[\\r\\n]*([^~]*)~[\\r\\n]*([^~]+)~[\\r\\n]*([^~]+)~[\\r\\n]*([^~]+)~[\\r\\n]*([^~]+)~[\\r\\n]*([^~]+)~[\\r\\n]*([^~]+)~[\\r\\n]*([^~]*)\\n";
            // Each matched record is rebuilt with quoted fields and ends in \r instead of \n.
            string replace = "\"$1\"~\"$2\"~\"$3\"~\"$4\"~\"$5\"~\"$6\"~\"$7\"~\"$8\"~\"$9\"~\"$10\"~\"$11\"~\"$12\"\r";
            string stringCsvData = "";
            try
            {
                using (FileStream file = new FileStream(pathCsvMtetadataSAT, FileMode.OpenOrCreate,
                FileAccess.Read))
                {
                    using (StreamReader sr = new StreamReader(file))
                    {
                        stringCsvData = await sr.ReadToEndAsync();
                    }
                }
                // Existing double quotes are backslash-escaped first, so a field a"b comes out as
                // "a\"b".
                string stringCSV = stringCsvData.Replace("\"", "\\\"");
                // Carriage returns are removed so each record ends in a bare \n, which the pattern
                // requires.
                string stringFinalCSV = stringCSV.Replace("\r", "");
                string csvLimpioString = Regex.Replace(stringFinalCSV,
                    regexString,
                   replace,
                    RegexOptions.Multiline);
                File.WriteAllText(pathCsvLimpio, csvLimpioString);
                // The 5-second wait follows the write, so each successful call takes at least that
                // long.
                await Task.Delay(5000);
            }
            catch(Exception)
            {
                return pathCsvMtetadataSAT;
            }
            return pathCsvLimpio;
        }

        /// <summary>
        /// Writes data as UTF-8 and replaces any existing file, using a stream buffer sized to the
        /// data.
        /// </summary>
        public static async Task WriteAsync(string data, string path)
        {
            byte[] buffer = Encoding.UTF8.GetBytes(data);
            using (FileStream fs = new FileStream(path, FileMode.Create,
                FileAccess.Write, FileShare.None, buffer.Length, true))
            {
                await fs.WriteAsync(buffer, 0, buffer.Length);
            }
        }
    }
}
