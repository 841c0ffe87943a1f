/*
 * Builds a folder path for exporting one document by starting from the base path and appending one
 * backslash-separated segment for each key in parametros.Carpetas, in the order the keys appear.
 * Each key selects a helper that takes one field of the parameters and returns the path with that
 * field's value, or a fixed "Sin..." placeholder when the value is missing. Every helper receives
 * the path built so far and returns it extended, so the key order sets the nesting. After all
 * segments are added, the fully resolved result must still lie inside the resolved base path, or
 * an exception is thrown.
 */
using Common.src.Enum;
using Common.src.Model;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Negocio.src.Helpers
{
   public class GeneraPathExportacionUtil
   {
       /// <summary>
       /// Separator used by every helper to join segments; they concatenate it as text rather than
       /// calling Path.Combine.
       /// </summary>
       static String BARRA_INVERTIDA = @"\";
       public static String generarPath(Impl.ExportacionMasiva.ParametrosExportacionMasiva parametros)
        {
            String path = "";
            #region Valida parámetros requeridos
            // A null, empty or whitespace-only base path is rejected before any segment is built.
            if (String.IsNullOrWhiteSpace(parametros.Path) || parametros.Path == null)
            {
                throw new ArgumentNullException("El path no debe estár vaciá");
            }
            #endregion
            path = parametros.Path;

            #region Carpetas del directorio
            if (parametros.Carpetas != null)
            {
                // Keys must match a case label exactly, including case and accents, or they are
                // ignored. A repeated key appends its segment again.
                foreach (String i in parametros.Carpetas)
                {
                    switch (i)
                    {
                        case "RFCReceptor": path = generarPathRFCReceptor(path, parametros.RFCReceptor);
                            break;
                        case "RFCEmisor": path = generarPathRFCEmisor(path, parametros.RFCEmisor);
                            break;
                        case "Día": path = generarPathDia(path, parametros.Fecha);
                            break;
                        case "Mes": path = generarPathMes(path, parametros.Fecha);
                            break;
                        case "Año": path = generarPathAno(path, parametros.Fecha);
                            break;
                        case "Tipo": path = generarPathTipo(path, parametros.Tipo); 
                            break;
                        case "Serie": path = generarPathSerie(path, parametros.Serie);
                            break;
                        case "Folio": path = generarPathFolio(path, parametros.FolioComprobante);
                            break;
                        case "Serie-Folio": path = generarPathSerieFolio(path, parametros.Serie, parametros.FolioComprobante);
                            break;
                        case "RFCEmpresa": path = generarRFCEmpresa(path, parametros.Empresas, parametros.Movimiento,parametros.RFCEmisor, parametros.RFCReceptor);
                            break;
                        case "Versión": path = generarPathVersion(path, parametros.Verion);
                            break;
                        case "Estatus": path = generarPathEstatus(path, parametros.Status);
                            break;
                        case "Movimiento": path = generarPathMovimiento(path, parametros.Movimiento);
                            break;
                        case "MetodoPago": path = generarPathMetodoPago(path, parametros.MetodoPago);
                            break;
                    }
                }
            }
            #endregion

            // Field values are appended as they come, so a value such as .. or one holding a
            // separator could resolve above the base. The check compares resolved forms to catch
            // that.
            if (!estaDentroDe(parametros.Path, path))
            {
                throw new ArgumentException("El path generado queda fuera de la carpeta de exportación");
            }

            return path;
        }

        /// <summary>
        /// Resolves both paths with GetFullPath, so relative parts like .. are collapsed, and trims
        /// trailing separators so C:\exp\ and C:\exp compare equal. Appending a separator before
        /// StartsWith keeps C:\export2 from counting as inside C:\export. The comparison ignores
        /// case.
        /// </summary>
        private static bool estaDentroDe(String basePath, String path)
        {
            String baseCompleto = Path.GetFullPath(basePath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            String completo = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            return completo.Equals(baseCompleto, StringComparison.OrdinalIgnoreCase)
                || completo.StartsWith(baseCompleto + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Appends the RFC of the first company whose RFC contains the emisor or receptor RFC as a
        /// substring, or "SinRFCEmpresa" when there are no companies or none match. The movement
        /// decides which RFC is searched. For example, " Emitidas " normalizes to "emitidas" and
        /// searches rfcEmisor.
        /// </summary>
        public static String generarRFCEmpresa(String path, IEnumerable<EmpresaModel> empresas, String movimiento, String rfcEmisor, String rfcReceptor)
        {
            String temp_RFCEmpresa = "";
            if (empresas != null && empresas.Count() > 0)
            {
                // Lowercasing and trimming let "Recibida", "RECIBIDAS " and similar spellings
                // reach the branches below. A null movement stays null and falls to the final
                // else.
                movimiento = movimiento?.ToLower().Trim();
                if (movimiento == "emitida" || movimiento == "emitidas")
                {
                    temp_RFCEmpresa = empresas
                        .Where(x => x.RFC.Contains(rfcEmisor))
                        .Select(x => x.RFC).FirstOrDefault();
                }
                else if (movimiento == "recibida" || movimiento == "recibidas")
                {
                    temp_RFCEmpresa = empresas
                        .Where(x => x.RFC.Contains(rfcReceptor))
                        .Select(x => x.RFC).FirstOrDefault();
                }
                else
                {
                    // For any other movement the receptor RFC is tried first, and the emisor RFC
                    // only when that finds nothing.
                    if (rfcEmisor != null || rfcReceptor != null)
                    {
                        if (rfcReceptor != null)
                        {
                            temp_RFCEmpresa = empresas
                                .Where(x => x.RFC.Contains(rfcReceptor))
                                .Select(x => x.RFC).FirstOrDefault();
                        }
                        if (String.IsNullOrEmpty(temp_RFCEmpresa) && rfcEmisor != null)
                        {
                            temp_RFCEmpresa = empresas
                                .Where(x => x.RFC.Contains(rfcEmisor))
                                .Select(x => x.RFC).FirstOrDefault();
                        }
                    }
                }

                // A match is trimmed before it is appended.
                if (!String.IsNullOrWhiteSpace(temp_RFCEmpresa))
                {
                    path = path + BARRA_INVERTIDA + temp_RFCEmpresa.Trim();
                }
                else
                {
                    path = path + BARRA_INVERTIDA + "SinRFCEmpresa";
                }
            }
            else
            {
                path = path + BARRA_INVERTIDA + "SinRFCEmpresa";
            }
            return path;
        }

        /// <summary>
        /// Appends the trimmed receptor RFC, or "SinRFCReceptor" when it is null or blank.
        /// </summary>
        private static String generarPathRFCReceptor(String path,String rfc)
        {
            if (!String.IsNullOrWhiteSpace(rfc))
            {
                path = path + BARRA_INVERTIDA + rfc.Trim();
            }
            else
            {
                path = path + BARRA_INVERTIDA + "SinRFCReceptor";
            }
            return path;
        }
        /// <summary>
        /// Appends the trimmed emisor RFC, or "SinRFCEmisor" when it is null or blank.
        /// </summary>
        private static String generarPathRFCEmisor(String path, String rfc)
        {
            if (!String.IsNullOrWhiteSpace(rfc))
            {
                path = path + BARRA_INVERTIDA + rfc.Trim();
            }
            else
            {
                path = path + BARRA_INVERTIDA + "SinRFCEmisor";
            }
            return path;
        }

        /// <summary>
        /// A date whose short form under the current culture equals 01/01/0001 counts as unset and
        /// gives "SinAño". Otherwise the four-digit year is appended.
        /// </summary>
        private static String generarPathAno(String path, DateTime fecha)
        {
            if (fecha.ToShortDateString() != "01/01/0001")
            {
                path = path + BARRA_INVERTIDA + fecha.Year.ToString();
            }
            else
            {
                path = path + BARRA_INVERTIDA + "SinAño";
            }

            return path;
        }
        private static String generarPathMes(String path, DateTime fecha)
        {
           
            // The month name comes from the es-MX culture and is lowercase, so month 3 gives
            // "marzo". An unset date gives "SinMes".
            if (fecha.ToShortDateString() != "01/01/0001")
            {
                path = path + BARRA_INVERTIDA + fecha.ToString("MMMM", new CultureInfo("es-MX", false));
            }
            else
            {
                path = path + BARRA_INVERTIDA + "SinMes";
            }

            return path;
        }
        private static String generarPathDia(String path, DateTime fecha)
        {
                // The day is not zero-padded, so day 5 gives "5". An unset date gives "SinDia".
                if (fecha.ToShortDateString() != "01/01/0001")
                {
                    path = path + BARRA_INVERTIDA + fecha.Day.ToString();
                }
                else
                {
                    path = path + BARRA_INVERTIDA + "SinDia";
                }

            return path;
        }

        /// <summary>
        /// The trimmed type code is passed through PaseTipoComprobante, and the description it
        /// returns becomes the segment. A blank code gives "SinTipoComprobante".
        /// </summary>
        private static String generarPathTipo(String path, String tipo)
        {
            if (!String.IsNullOrWhiteSpace(tipo))
            {
                path = path + BARRA_INVERTIDA + Common.src.Enum.PaseTipoComprobante.parseSATtoTipoComprobanteSqlDescripcion(tipo.Trim());
            }
            else
            {
                path = path + BARRA_INVERTIDA + "SinTipoComprobante";
            }
            return path;
        }

        private static String generarPathSerie(String path, String serie)
        {
            if (!String.IsNullOrWhiteSpace(serie))
            {
                path = path + BARRA_INVERTIDA + serie.Trim();
            }
            else
            {
                path = path + BARRA_INVERTIDA + "SinSerie";
            }
            return path;
        }

        private static String generarPathFolio(String path, String folio)
        {
            if (!String.IsNullOrWhiteSpace(folio))
            {
                path = path + BARRA_INVERTIDA + folio.Trim();
            }
            else
            {
                path = path + BARRA_INVERTIDA + "SinFolio";
            }
            return path;
        }
        /// <summary>
        /// Joins serie and folio with a dash, for example "A" and "123" give "A-123". When only one
        /// is non-empty, that one is used alone. When either is null or both are empty, the segment
        /// is "SinSerie". Length is tested before trimming, so a whitespace-only value counts as
        /// present.
        /// </summary>
        private static String generarPathSerieFolio(String path, String serie, String folio)
        {
            if (serie != null && folio != null)
            {
                if (serie.Length > 0 && folio.Length > 0)
                {
                    path = path + BARRA_INVERTIDA + serie.Trim() + "-" + folio.Trim();
                }
                else if (serie.Length > 0 && folio.Length <= 0)
                {
                    path = path + BARRA_INVERTIDA + serie.Trim();
                }
                else if (serie.Length <= 0 && folio.Length > 0)
                {
                    path = path + BARRA_INVERTIDA + folio.Trim();
                }
                else
                {
                    path = path + BARRA_INVERTIDA + "SinSerie";
                }
            }
            else
            {
                path = path + BARRA_INVERTIDA + "SinSerie";
            }
            return path;
        }

        /// <summary>
        /// Appends the trimmed movement as written, without the normalization used by
        /// generarRFCEmpresa, or "SinMovimiento" when blank.
        /// </summary>
        private static String generarPathMovimiento(String path, String movimiento)
        {
            if (!String.IsNullOrWhiteSpace(movimiento))
            {
                path = path + BARRA_INVERTIDA + movimiento.Trim();
            }
            else
            {
                path = path + BARRA_INVERTIDA + "SinMovimiento";
            }
            return path;
        }

        /// <summary>
        /// Appends the trimmed payment method, or "SinMetodoPago" when blank.
        /// </summary>
        private static String generarPathMetodoPago(String path, String metodoPago)
        {
            if (!String.IsNullOrWhiteSpace(metodoPago))
            {
                path = path + BARRA_INVERTIDA + metodoPago.Trim();
            }
            else
            {
                path = path + BARRA_INVERTIDA + "SinMetodoPago";
            }
            return path;
        }

        /// <summary>
        /// Appends the trimmed version, or "SinVersion" when blank.
        /// </summary>
        private static String generarPathVersion(String path, String version)
        {
            if (!String.IsNullOrWhiteSpace(version))
            {
                path = path + BARRA_INVERTIDA + version.Trim();
            }
            else
            {
                path = path + BARRA_INVERTIDA + "SinVersion";
            }
            return path;
        }

        /// <summary>
        /// Appends the trimmed status, or "SinEstatus" when blank.
        /// </summary>
        private static String generarPathEstatus(String path, String status)
        {
            if (!String.IsNullOrWhiteSpace(status))
            {
                path = path + BARRA_INVERTIDA + status.Trim();
            }
            else
            {
                path = path + BARRA_INVERTIDA + "SinEstatus";
            }
            return path;
        }
        
    }
}
