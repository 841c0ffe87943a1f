/*
 * Converts a pipe-separated metadata export into quoted records and writes them to a _bueno.txt
 * file beside the input. On success the new path is returned. If reading, replacing or writing
 * throws, the input path is returned instead, so the caller always gets a file path to go on with.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Common.src.Utilerias {
    public class SanitizarNorvinixCSVUtil {
        public static async Task<string> sanitizarCSV(string pathCsvMtetadataSAT) {
            /** path final metadata filtado */
            string fullPathOnly = Path.GetDirectoryName(pathCsvMtetadataSAT);
            string namefile = Path.GetFileNameWithoutExtension(pathCsvMtetadataSAT);
            string pathCsvLimpio = Path.Combine(fullPathOnly, namefile + "_bueno.txt");
            // Matches one record of twelve pipe-separated fields: the 5th and 12th may be empty,
            // every other field needs at least one character. Line breaks directly after a pipe
            // are absorbed, which rejoins records split across lines. The final field must be
            // followed by \n.
            string regexString = "^([^|]+)" +
                "\\|[\\r\\n]*([^|]+)" +
                "\\|[\\r\\n]*([^|]+)" +
                "\\|[\\r\\n]*([^|]+)" +
                "\\|[\\r\\n]*([^|]*)" +
                "\\|[\\r\\n]*([^|]+)" +
                "\\|[\\r\\n]*([^|]+)" +
                "\\|[\\r\\n]*([^|]+)" +
                "\\|[\\r\\n]*([^|]+)" +
                "\\|[\\r\\n]*([^|]+)" +
                "\\|[\\r\\n]*([^|]+)" +
                "\\|[\\r\\n]*([^|]*)\\n";
            // The replacement puts each captured field in double quotes, keeps the pipe between
            // fields, and closes the record with \r.
            string replace = "\"$1\"" +
                "|\"$2\"" +
                "|\"$3\"" +
                "|\"$4\"" +
                "|\"$5\"" +
                "|\"$6\"" +
                "|\"$7\"" +
                "|\"$8\"" +
                "|\"$9\"" +
                "|\"$10\"" +
                "|\"$11\"" +
                "|\"$12\"" +
                "\r";
            string stringCsvData = "";
            try {
                using (FileStream file = new FileStream(pathCsvMtetadataSAT, FileMode.OpenOrCreate,
                FileAccess.Read)) {
                    using (StreamReader sr = new StreamReader(file)) {
                        stringCsvData = await sr.ReadToEndAsync();
                    }
                }
                // Backslash-escaping existing quotes keeps them apart from the added ones, so x"y
                // becomes "x\"y".
                string stringCSV = stringCsvData.Replace("\"", "\\\"");
                // With every \r gone, line ends are plain \n, as the pattern's closing \n expects.
                string stringFinalCSV = stringCSV.Replace("\r", "");
                string csvLimpioString = Regex.Replace(stringFinalCSV,
                    regexString,
                   replace,
                    RegexOptions.Multiline);
                // WriteAllText overwrites any earlier _bueno.txt from a previous run.
                File.WriteAllText(pathCsvLimpio, csvLimpioString);
                // Every successful call waits 5 seconds after writing before returning the cleaned
                // path.
                await Task.Delay(5000);
            }
            catch (Exception) {
                // Any exception discards the partial work and falls back to the unmodified input
                // path.
                return pathCsvMtetadataSAT;
            }
            return pathCsvLimpio;
        }

        /// <summary>
        /// Encodes data as UTF-8 and overwrites path, holding the file unshared while writing.
        /// </summary>
        public static async Task WriteAsync(string data, string path) {
            byte[] buffer = Encoding.UTF8.GetBytes(data);
            using (FileStream fs = new FileStream(path, FileMode.Create,
                FileAccess.Write, FileShare.None, buffer.Length, true)) {
                await fs.WriteAsync(buffer, 0, buffer.Length);
            }
        }
    }
}
