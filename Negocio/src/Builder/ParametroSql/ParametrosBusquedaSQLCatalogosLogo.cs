/*
 * Builds SQL text fragments for filtering and sorting a logo listing from a ParametrosBusquedaSQL.
 * The constructor takes the company RFC and the last date from the parameters. It sets the sort to
 * FECHA_ACTUALIZACION regardless of the caller's sort choice. The properties build their fragments
 * on demand from these readonly fields, and Escapar is applied to text values before they go into
 * LIKE patterns.
 */
using Common.src.Enum;
using Common.src.Model.Parametros;
using System;
using System.Linq;

namespace Negocio.src.Builder.ParametroSql
{
    public class ParametrosBusquedaSQLCatalogosLogo
    {
        private readonly string rfc;
        private readonly string busquedaAvanzada;
        private readonly DateTime fechaAcutalizacion;
   
        private readonly TipoOrderByListados tipoOrderByListados;

        public ParametrosBusquedaSQLCatalogosLogo(ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            this.rfc = ParametrosBusquedaSQL.RFCEmpresa;
            this.fechaAcutalizacion = ParametrosBusquedaSQL.fechaUltima;
            // The sort is fixed here, so OrderByListado returns the FechaActualizacion clause for
            // every instance built by this constructor.
            this.tipoOrderByListados = TipoOrderByListados.FECHA_ACTUALIZACION;

        }

        private static string Escapar(string valor)
        {
            // Doubles backslashes, then single quotes, so a'b\c becomes a''b\\c. Callers check for
            // null first because Replace on a null string throws.
            return valor.Replace("\\", "\\\\").Replace("'", "''");
        }

        public string RFC
        {
            get
            {
                String rfc = "";
                String rfc_Razonsocial = "";
                // The value comes from RFCEmpresa but is matched against the RFC column. For
                // example, X1 gives (RFC like ('%X1%')), and a null or empty value gives an empty
                // string.
                if (this.rfc != null && this.rfc.Length > 0)
                {
                    rfc = String.Format("{0} like ('%{1}%')", "RFC", Escapar(this.rfc));
                    rfc_Razonsocial = String.Format("({0})", rfc);
                }
                return rfc_Razonsocial;
            }
        }



        public string FechaActualizacion
        {
            get
            {
                String fecha = "";
                if (fechaAcutalizacion != null)
                {
                    // The date comes from fechaUltima in the parameters. DATE() discards the
                    // written times, so rows match on that calendar day.
                    String desde = String.Format("{0:yyyy-MM-dd 00:00:00}", this.fechaAcutalizacion);
                    String hasta = String.Format("{0:yyyy-MM-dd 23:59:59}", this.fechaAcutalizacion);
                    // The range covers the whole day of the given date.
                    fecha = String.Format("(DATE({0}) BETWEEN DATE('{1}') AND DATE('{2}'))", "FechaActualizacion", desde, hasta);
                }
                return fecha;
            }
        }



        public string BusquedaAvanzada
        {
            get
            {
                String busquedaAvanzada = "";
                // Only the RFCEmpresa column is searched. The condition has a leading space and no
                // parentheses.
                if (this.busquedaAvanzada != null && this.busquedaAvanzada.Count() > 0)
                {
                    String rfc = String.Format("{0} like ('%{1}%')", "RFCEmpresa", Escapar(this.busquedaAvanzada));
                    busquedaAvanzada = String.Format(" {0}", rfc);
                }
                return busquedaAvanzada;
            }
        }

        public string OrderByListado
        {
            get
            {
                string orderBy = "";
                // Lists only RFC and FECHA_ACTUALIZACION; any other value throws.
                switch (tipoOrderByListados)
                {
                    case TipoOrderByListados.RFC:
                        orderBy = String.Format(" Order by {0} ", "RFCEmpresa");
                        break;
                    case TipoOrderByListados.FECHA_ACTUALIZACION:
                        orderBy = String.Format(" Order by {0} ", "FechaActualizacion");
                        break;
                    default:
                        throw new System.Exception("Tipo de ordenamiento no permitida");
                }
                return orderBy;
            }
        }

    }
}
