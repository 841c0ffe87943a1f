/*
 * Builds an export file name from a comprobante's fields, in the order given by
 * `parametros.Nombres`. `renombramientoArchivo` first calls `GetSeparador`, which sets the static
 * `SEPARADOR` from the export configuration. It then passes a growing string through one
 * `generarNombre…` helper per recognised name. Each helper appends the separator and then its
 * value, or a "Sin…" placeholder when the value is missing. Because every segment is prefixed, the
 * result starts with a separator, and `TrimSeparador` strips it at the end.
 */
using Common.Utilerias;
using Negocio.src.Impl.ExportacionMasiva;
using System;
using System.Globalization;

namespace Negocio.src.Helpers
{
    public class RenombrarArchivoUtil
    {
        /// <summary>
        /// Static, so one value is shared by every call in the process. `GetSeparador` overwrites
        /// it at the start of each `renombramientoArchivo` call, and all the helpers and
        /// `TrimSeparador` read it afterwards, so `GetSeparador` must run before any segment is
        /// built.
        /// </summary>
        private static string SEPARADOR = "_";

        public static string renombramientoArchivo(ParametrosExportacionMasiva parametros)
        {
            string nombreArchivo = "";
            // This check has to come before `GetSeparador`, which dereferences
            // `parametros.Configuracion` without its own null check.
            if(parametros == null) { throw new ArgumentNullException("Los parametros no deben estar nulos"); }
            // The separator is resolved once per call, before the loop, so every segment of one
            // name uses the same separator.
            GetSeparador(parametros);
            //Armamos el string segun el orden de los campos
            if (parametros.Nombres != null)
            {
                // The position of each name in `Nombres` sets the position of its segment. A
                // repeated name adds its segment again. A name matching no case goes to `default`
                // and adds nothing. If `Nombres` is null, the result is an empty string.
                foreach (String item in parametros.Nombres)
                {
                    switch (item)
                    {
                        case "UUID":
                            // The UUID segment is filled from `parametros.Folio`, while the
                            // "Folio" segment below is filled from `parametros.FolioComprobante`.
                            nombreArchivo = generarNombreUUID(nombreArchivo, parametros.Folio);
                            break;
                        case "RFCReceptor":
                            nombreArchivo = generarNombreRFCReceptor(nombreArchivo, parametros.RFCReceptor);
                            break;
                        case "RFCEmisor":
                            nombreArchivo = generarNombreRFCEmisor(nombreArchivo, parametros.RFCEmisor);
                            break;
                        case "RazónSocialReceptor":
                            nombreArchivo = generarNombreRazonSocialReceptor(nombreArchivo, parametros.RazonSocialReceptor);
                            break;
                        case "RazónSocialEmisor":
                            nombreArchivo = generarNombreRazonSocilaCEmisor(nombreArchivo, parametros.RazonSocialEmisor);
                            break;
                        case "Serie":
                            nombreArchivo = generarNombreSerie(nombreArchivo, parametros.Serie);
                            break;
                        case "FechaEmisión(Mes.Día.Año)":
                            // This date format and the two that follow do not test for a default
                            // `DateTime`, so an unset date still produces a formatted value.
                            nombreArchivo = generarNombreFechaEmisionEspecializado(nombreArchivo, parametros.Fecha);
                            break;
                        case "FechaEmisión(Día-Mes-Año)":
                            nombreArchivo = generarNombreFechaEmision(nombreArchivo, parametros.Fecha);
                            break;
                        case "FechaEmisión(DíaMesAño)":
                            nombreArchivo = generarNombreFechaEmisionEspecial(nombreArchivo, parametros.Fecha);
                            break;
                        case "Folio":
                            nombreArchivo = generarNombreFolio(nombreArchivo, parametros.FolioComprobante);
                            break;
                        case "Año":
                            nombreArchivo = generarNombreAno(nombreArchivo, parametros.Fecha);
                            break;
                        case "Mes":
                            nombreArchivo = generarNombreMes(nombreArchivo, parametros.Fecha);
                            break;
                        case "Día":
                            nombreArchivo = generarNombreDia(nombreArchivo, parametros.Fecha);
                            break;
                        case "TipoComprobante":
                            nombreArchivo = generarNombreTipo(nombreArchivo, parametros.Tipo);
                            break;
                        default:
                            break;
                    }
                }
            }
            
            // Example with the "_" separator: `Nombres` is ["Serie", "Folio"], `Serie` is " a "
            // and `FolioComprobante` is null. The loop builds "_A_SinFolio", and trimming returns
            // "A_SinFolio".
            return TrimSeparador(nombreArchivo);
        }

        /// <summary>
        /// Only the three separators that `GetSeparador` can set are handled; any other value is
        /// returned untouched. `Trim` removes every leading and trailing copy of the character,
        /// including copies that come from field values or from empty segments at either end.
        /// </summary>
        private static string TrimSeparador(string nombreArchivo)
        {
            string nombreArchivoFinal = nombreArchivo;
            if (SEPARADOR == "_")
            {
                nombreArchivoFinal = nombreArchivo.Trim('_');
            } else if(SEPARADOR == "-")
            {
                nombreArchivoFinal = nombreArchivo.Trim('-');
            } else if (SEPARADOR == " ")
            {
                nombreArchivoFinal = nombreArchivo.Trim(' ');
            }

            return nombreArchivoFinal;
        }

        private static string generarNombreTipo(string nombreArchivo, string tipo)
        {
            // Null, empty and whitespace-only values all fall back to the placeholder. Real values
            // are trimmed and upper-cased.
            if (!string.IsNullOrWhiteSpace(tipo))
            {
                nombreArchivo = nombreArchivo + SEPARADOR + tipo.Trim().ToUpper();
            }
            else
            {
                nombreArchivo = nombreArchivo + SEPARADOR + "SinTipoDeCFD";
            }
            return nombreArchivo;
        }

        private static string generarNombreSerie(string nombreArchivo, string serie)
        {
            if (!string.IsNullOrWhiteSpace(serie))
            {
                nombreArchivo = nombreArchivo + SEPARADOR + serie.Trim().ToUpper();
            }
            else
            {
                nombreArchivo = nombreArchivo + SEPARADOR + "SinSerie";
            }
            return nombreArchivo;
        }

        private static string generarNombreFechaEmisionEspecializado(string nombreArchivo, DateTime fecha)
        {
            // "M.dd.yyyy" gives the month without padding and the day padded to two digits, joined
            // by literal dots. `ToUpper` has no effect on the digits.
            nombreArchivo = nombreArchivo + SEPARADOR + fecha.ToString("M.dd.yyyy").Trim().ToUpper();
            return nombreArchivo;
        }
        private static string generarNombreFechaEmision(string nombreArchivo, DateTime fecha)
        {
            // Zero-padded day, month and four-digit year, joined by literal hyphens, so the
            // segment is always 10 characters long.
            nombreArchivo = nombreArchivo + SEPARADOR + fecha.ToString("dd-MM-yyyy").Trim().ToUpper();
            return nombreArchivo;
        }
        private static string generarNombreFechaEmisionEspecial(string nombreArchivo, DateTime fecha)
        {
            // Eight digits with no inner separators: two for the day, two for the month, four for
            // the year.
            nombreArchivo = nombreArchivo + SEPARADOR + fecha.ToString("ddMMyyyy").Trim().ToUpper();
            return nombreArchivo;
        }

        private static string generarNombreFolio(string nombreArchivo, string folio)
        {
            if (!string.IsNullOrWhiteSpace(folio))
            {
                nombreArchivo = nombreArchivo + SEPARADOR + folio.Trim().ToUpper();
            }
            else
            {
                nombreArchivo = nombreArchivo + SEPARADOR + "SinFolio";
            }
            return nombreArchivo;
        }

        private static string generarNombreAno(string nombreArchivo, DateTime fecha)
        {
            // Treats `DateTime.MinValue` as "no date". It does so by comparing the current
            // culture's short-date text with "01/01/0001", so the test matches only where that
            // culture renders `MinValue` in exactly that form.
            if (fecha.ToShortDateString() != "01/01/0001")
            {
                nombreArchivo = nombreArchivo + SEPARADOR + fecha.Year.ToString();
            }
            else
            {
                nombreArchivo = nombreArchivo + SEPARADOR + "SinAño";
            }
            return nombreArchivo;
        }

        private static string generarNombreMes(string nombreArchivo, DateTime fecha)
        {
            if (fecha.ToShortDateString() != "01/01/0001")
            {
                // Writes the full month name from the es-MX culture, whatever the thread's current
                // culture is.
                nombreArchivo = nombreArchivo + SEPARADOR + fecha.ToString("MMMM", new CultureInfo("es-MX", false));
            }
            else
            {
                nombreArchivo = nombreArchivo + SEPARADOR + "SinMes";
            }
            return nombreArchivo;
        }

        private static string generarNombreDia(string nombreArchivo, DateTime fecha)
        {
            if (fecha.ToShortDateString() != "01/01/0001")
            {
                // `Day.ToString()` is not padded, so the fifth day becomes "5", not "05".
                nombreArchivo = nombreArchivo + SEPARADOR + fecha.Day.ToString();
            }
            else
            {
                nombreArchivo = nombreArchivo + SEPARADOR + "SinDia";
            }
            return nombreArchivo;
        }

        private static string generarNombreUUID(string nombreArchivo, string uuid)
        {
            // Only null falls back to "SinUUID". An empty string adds an empty segment, which
            // leaves two separators side by side. The UUID is trimmed but not upper-cased.
            if (uuid != null)
            {
                nombreArchivo = nombreArchivo + SEPARADOR + uuid.Trim();
            }
            else
            {
                nombreArchivo = nombreArchivo + SEPARADOR + "SinUUID";
            }
            return nombreArchivo;
        }

        private static string generarNombreRFCReceptor(string nombreArchivo, string rfc)
        {
            // Same null-only test as the UUID helper. The RFC and razón social helpers below all
            // trim and upper-case non-null values.
            if (rfc != null)
            {
                nombreArchivo = nombreArchivo + SEPARADOR + rfc.Trim().ToUpper();
            }
            else
            {
                nombreArchivo = nombreArchivo + SEPARADOR + "SinRfcReceptor";
            }
            return nombreArchivo;
        }

        private static string generarNombreRazonSocialReceptor(string nombreArchivo, string razonSocial)
        {
            if (razonSocial != null)
            {
                nombreArchivo = nombreArchivo + SEPARADOR + razonSocial.Trim().ToUpper();
            }
            else
            {
                nombreArchivo = nombreArchivo + SEPARADOR + "SinRazonSocialReceptor";
            }
            return nombreArchivo;
        }

        private static string generarNombreRFCEmisor(string nombreArchivo, string rfc)
        {
            if (rfc != null)
            {
                nombreArchivo = nombreArchivo + SEPARADOR + rfc.Trim().ToUpper();
            }
            else
            {
                nombreArchivo = nombreArchivo + SEPARADOR + "SinRfcEmisor";
            }
            return nombreArchivo;
        }

        private static string generarNombreRazonSocilaCEmisor(string nombreArchivo, string razonSocial)
        {
            if (razonSocial != null)
            {
                nombreArchivo = nombreArchivo + SEPARADOR + razonSocial.Trim().ToUpper();
            }
            else
            {
                nombreArchivo = nombreArchivo + SEPARADOR + "SinRazonSocialEmisor";
            }
            return nombreArchivo;
        }

        private static void GetSeparador(ParametrosExportacionMasiva parametros)
        {
            // The whole configuration path must be non-null, and a null `Separador` throws on
            // `ToLower`.
            string sep = parametros.Configuracion.ExportacionMasiva.Separador;
            // The match is case-insensitive because of `ToLower`. Any unrecognised name falls back
            // to "_".
            switch (sep.ToLower())
            {
                case "guion_bajo":
                    SEPARADOR = "_";
                    break;
                case "guion_medio":
                    SEPARADOR = "-";
                    break;
                case "espacio_en_blanco":
                    SEPARADOR = " ";
                    break;
                default:
                    SEPARADOR = "_";
                    break;
            }
        }
    }
}
