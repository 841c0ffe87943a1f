/*
 * Turns the search values of a ParametrosBusquedaSQL into SQL text for the employee catalogue:
 * WHERE conditions on RFC, business name and two invoice dates, plus an ORDER BY clause picked
 * from a sort key. The constructor copies the values once into readonly fields, and each property
 * rebuilds its fragment from them on every read. The text filters return an empty string for null
 * or empty input, while the date filters always produce a one-day range. Free text passes through
 * Escapar before it is placed between quotes.
 */
using Common.src.Enum;
using Common.src.Model.Parametros;
using System;
using System.Linq;

namespace Negocio.src.Builder.ParametroSql
{
    /// <summary>
    /// Builds filter and sort fragments for the employee catalogue. The column names are the same
    /// as in the customer catalogue.
    /// </summary>
    public class ParametrosBusquedaSQLCatalogosEmpleados
    {
        private readonly string rfc;
        /// <summary>
        /// Never assigned in the constructor, so it stays null and BusquedaAvanzada returns an
        /// empty string.
        /// </summary>
        private readonly string busquedaAvanzada;
        private readonly string razonSocial;
        private readonly DateTime fechaPrimeraFactura;
        private readonly DateTime fechaUltimaFcatura;
        private readonly TipoOrderByListados tipoOrderByListados;

        /// <summary>
        /// Reads five values from the parameter object; a null argument makes the first assignment
        /// throw NullReferenceException.
        /// </summary>
        public ParametrosBusquedaSQLCatalogosEmpleados(ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            this.rfc = ParametrosBusquedaSQL.RFCCatalogo;
            this.razonSocial = ParametrosBusquedaSQL.RazonSocialCatalogo;
            this.fechaPrimeraFactura = ParametrosBusquedaSQL.fechaPrimera;
            this.fechaUltimaFcatura = ParametrosBusquedaSQL.fechaUltima;
            this.tipoOrderByListados = ParametrosBusquedaSQL.TipoOrderByListados;
        }

        /// <summary>
        /// Doubles each backslash and each single quote so the value stays inside its quoted
        /// literal, for example a'b becomes a''b and a\b becomes a\\b. It throws on null, so every
        /// caller checks for null first.
        /// </summary>
        private static string Escapar(string valor)
        {
            return valor.Replace("\\", "\\\\").Replace("'", "''");
        }

        public string RFC
        {
            get
            {
                String rfc = "";
                String rfc_Razonsocial = "";
                // Null and zero length both give an empty result, so a blank field adds no
                // condition.
                if (this.rfc != null && this.rfc.Length > 0)
                {
                    rfc = String.Format("{0} like ('%{1}%')", "RFC", Escapar(this.rfc));
                    // Example: an RFC input of AB12 yields (RFC like ('%AB12%')), a match anywhere
                    // in the column.
                    rfc_Razonsocial = String.Format("({0})", rfc);
                }
                return rfc_Razonsocial;
            }
        }


        public string RazonSocial
        {
            get
            {
                String rfc = "";
                String rfc_Razonsocial = "";
                if (razonSocial != null && razonSocial.Length > 0)
                {
                    rfc = String.Format("{0} like ('%{1}%')", "RazonSocial", Escapar(razonSocial));
                    rfc_Razonsocial = String.Format("({0})", rfc);
                }
                return rfc_Razonsocial;
            }
        }



        public string FechaPrimera
        {
            get
            {
                String fecha = "";
                // DateTime cannot be null, so this branch always runs.
                if (fechaPrimeraFactura != null)
                {
                    // The format writes the date part followed by literal time text, so only the
                    // calendar day of fechaPrimeraFactura matters; a default DateTime still yields
                    // a range for its own day.
                    String desde = String.Format("{0:yyyy-MM-dd 00:00:00}", this.fechaPrimeraFactura);
                    String hasta = String.Format("{0:yyyy-MM-dd 23:59:59}", this.fechaPrimeraFactura);
                    // The range covers the whole day of the given date.
                    fecha = String.Format("(DATE({0}) BETWEEN DATE('{1}') AND DATE('{2}'))", "FechaPrimeraFactura", desde, hasta);
                }
                return fecha;
            }
        }
        public string FechaUltima
        {
            get
            {
                String fecha = "";
                // Always true for the same reason as in FechaPrimera, so this property never
                // returns an empty string.
                if (fechaUltimaFcatura != null)
                {
                    String desde = String.Format("{0:yyyy-MM-dd 00:00:00}", this.fechaUltimaFcatura);
                    String hasta = String.Format("{0:yyyy-MM-dd 23:59:59}", this.fechaUltimaFcatura);
                    // Both bounds come from the same date, so only rows whose FechaUltimaFactura
                    // falls on that one day are kept.
                    fecha = String.Format("(DATE({0}) BETWEEN DATE('{1}') AND DATE('{2}'))", "FechaUltimaFactura", desde, hasta);
                }
                return fecha;
            }
        }


        public string BusquedaAvanzada
        {
            get
            {
                String busquedaAvanzada = "";
                // Count() comes from System.Linq and counts the characters of the string, giving
                // the same test as Length > 0.
                if (this.busquedaAvanzada != null && this.busquedaAvanzada.Count() > 0)
                {
                    String rfc = String.Format("{0} like ('%{1}%')", "RFC", Escapar(this.busquedaAvanzada));
                    String razonSocial = String.Format("{0} like ('%{1}%')", "Razonsocial", Escapar(this.busquedaAvanzada));
                    // The OR pair has no surrounding parentheses; the caller must group it before
                    // joining it with other conditions.
                    busquedaAvanzada = String.Format(" {0} OR {1} ", rfc, razonSocial);
                }
                return busquedaAvanzada;
            }
        }

        /// <summary>
        /// Any value other than these four catalogue keys throws when the property is read.
        /// </summary>
        public string OrderByListado
        {
            get
            {
                string orderBy = "";
                // Each case maps an enum value to a fixed column name, so only these four columns
                // can follow Order by, and no direction is added.
                switch (tipoOrderByListados)
                {
                    case TipoOrderByListados.RFC:
                        orderBy = String.Format(" Order by {0} ", "RFC");
                        break;
                    case TipoOrderByListados.RAZON_SOCIAL:
                        orderBy = String.Format(" Order by {0} ", "RazonSocial");
                        break;
                    case TipoOrderByListados.FECHA_PRIMERA:
                        orderBy = String.Format(" Order by {0} ", "FechaPrimeraFactura");
                        break;
                    case TipoOrderByListados.FECHA_ULTIMA:
                        orderBy = String.Format(" Order by {0} ", "FechaUltimaFactura");
                        break;
                    default:
                        throw new System.Exception("Tipo de ordenamiento no permitida");
                }
                return orderBy;
            }
        }


    }
}
