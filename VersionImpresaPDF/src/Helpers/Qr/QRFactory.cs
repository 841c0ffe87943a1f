/*
 * Builds the verification URI that is later encoded into a QR code, choosing the layout by the
 * Version text held in ParametrosQr. Versions 3.3 and 4.0 share one layout, 1.0 and 2.0 share a
 * retention layout on a different base URL, and 3.2 yields a bare query string. Every layout
 * except 3.2 ends with the last eight characters of Sello. A null, empty or unrecognised version
 * throws.
 */
using Common.src.Utilerias;
using System;
using System.Linq;
using VersionImpresaPDF.src.Qr;

namespace VersionImpresaPDF.src.Helpers.Qr
{
    public class QRFactory
    {

        

        /// <summary>
        /// Input for every builder and never reassigned after construction, so repeated select
        /// calls give the same URI; a null value is accepted here and fails in select when Version
        /// is read.
        /// </summary>
        private ParametrosQr _parametros;

        public QRFactory(ParametrosQr parametros)
        {
            this._parametros = parametros;
        }

        /// <summary>
        /// Dispatches on the exact Version text: "4.0" goes to generaraURL40 and "2.0" to the
        /// retention builder, while "4" or " 4.0" fall to default and throw.
        /// </summary>
        public string select()
        {
            string uri = "";
            String version = this._parametros.Version;

            if (version == null || version == "")
            {
                throw new Exception("Vérsión no declarado");
            }
            switch (version)
            {

                case "3.2":

                    uri = this.generaraURL32();
                    break;
                case "3.3":
                    uri = this.generaraURL33();

                    break;
                case "4.0":

                    uri = this.generaraURL40();

                    break;
                // Versions 1.0 and 2.0 both use the retention layout.
                case "1.0":

                    uri = this.generaraURL_RETNCION_V20();
                    break;
                case "2.0":

                    uri = this.generaraURL_RETNCION_V20();
                    break;

                default:
                    throw new Exception("Versión no permitida");
            }
            return uri;
        }

        

        private string generaraURL40()
        {

            //URI string en la forma de <URL de Consulta Estado>?id=< UUID >&re=< RFC Emisor >&rr=< RFC Receptor >&tt=< Total CFDI >&fe=< 8 últimos caracteres del Sello Digital del CFDI >            

            string uri = "";
            string idQR = "";
            string reQR = "";
            string rrQR = "";
            string ttQR = "";
            string feQR = "";

            if (this._parametros.UUID == null &&
                this._parametros.RFCEmisor == null &&
                this._parametros.RFCEmisor == null &&
                this._parametros.Sello == null)
            {
                throw new ArgumentNullException("Los parametros para generar el Qr son requidos");
            }


            // Pairs follow the base URL in id, re, rr, tt, fe order; a null UUID or RFC becomes an
            // empty value, e.g. "?id=&re=...".
            idQR = "?id=" + this._parametros.UUID;

            reQR = "&re=" + this._parametros.RFCEmisor;
            rrQR = "&rr=" + this._parametros.RFCReceptor;
            ttQR = "&tt=" + RellenarConCerosUtils.rellenarConCeros(this._parametros.Total);
            // Throws when Sello is missing, so a 4.0 URI cannot be built without a seal.
            feQR = "&fe=" + subStringUltimosOcho();
            uri = URI_QR_SAT + idQR + reQR + rrQR + ttQR + feQR;

            return uri;
        }

        /// <summary>
        /// Produces the same layout as generaraURL40, against the same base URL.
        /// </summary>
        private string generaraURL33()
        {

            //URI string en la forma de <URL de Consulta Estado>?id=< UUID >&re=< RFC Emisor >&rr=< RFC Receptor >&tt=< Total CFDI >&fe=< 8 últimos caracteres del Sello Digital del CFDI >            

            string uri = "";
            string idQR = "";
            string reQR = "";
            string rrQR = "";
            string ttQR = "";
            string feQR = "";

            if (this._parametros.UUID == null &&
                this._parametros.RFCEmisor == null &&
                this._parametros.RFCEmisor == null &&
                this._parametros.Sello == null)
            {
                throw new ArgumentNullException("Los parametros para generar el Qr son requidos");
            }


            idQR = "?id=" + this._parametros.UUID;

            reQR = "&re=" + this._parametros.RFCEmisor;
            rrQR = "&rr=" + this._parametros.RFCReceptor;
            ttQR = "&tt=" + RellenarConCerosUtils.rellenarConCeros(this._parametros.Total);
            feQR = "&fe=" + subStringUltimosOcho();
            uri = URI_QR_SAT + idQR + reQR + rrQR + ttQR + feQR;

            return uri;
        }           

        /// <summary>
        /// Returns only a query string starting with "?re=", in re, rr, tt, id order, with no base
        /// URL and no fe part.
        /// </summary>
        private string generaraURL32()
        {

            //https://www.sat.gob.mx/cfd/3/cadenaoriginal_3_2/index.html           

            string uri = "";
            string idQR = "";
            string reQR = "";
            string rrQR = "";
            string ttQR = "";

            if (this._parametros.UUID == null &&
                this._parametros.RFCEmisor == null &&
                this._parametros.RFCEmisor == null &&
                this._parametros.Sello == null)
            {
                throw new ArgumentNullException("Los parametros para generar el Qr son requidos");
            }



            reQR = "?re=" + this._parametros.RFCEmisor;

            rrQR = "&rr=" + this._parametros.RFCReceptor;

            ttQR = "&tt=" + RellenarConCerosUtils.rellenarConCeros(this._parametros.Total);

            idQR = "&id=" + this._parametros.UUID;

            // For example re AAA, rr BBB, formatted total T and UUID U give
            // "?re=AAA&rr=BBB&tt=T&id=U".
            uri = reQR + rrQR + ttQR + idQR;

            return uri;
        }

        /// <summary>
        /// Retention layout: same pair order as generaraURL40 on the retention base URL, except
        /// that the rr pair becomes nr=NumeroRegistroTributario when Nacionalidad is exactly
        /// "Extranjero".
        /// </summary>
        private string generaraURL_RETNCION_V20()
        {

            //URI string en la forma de <URL de Consulta Estado>?id=< UUID >&re=< RFC Emisor >&rr=< RFC Receptor >&tt=< Total CFDI >&fe=< 8 últimos caracteres del Sello Digital del CFDI >            
            string uri = "";
            string idQR = "";
            string reQR = "";
            string rrQR = "";
            string ttQR = "";
            string feQR = "";


            if (this._parametros.UUID == null &&
                this._parametros.RFCEmisor == null &&
                this._parametros.RFCEmisor == null &&
                this._parametros.Sello == null)
            {
                throw new ArgumentNullException("Los parametros para generar el Qr son requidos");
            }

            idQR = "?id=" + this._parametros.UUID;
            reQR = "&re=" + this._parametros.RFCEmisor;
            // Case-sensitive exact match; a null or differently written Nacionalidad keeps the rr
            // form.
            if (this._parametros.Nacionalidad != "Extranjero")
            {
                rrQR = "&rr=" + this._parametros.RFCReceptor;
            }
            else
            {
                rrQR = "&nr=" + this._parametros.NumeroRegistroTributario;
            }



            ttQR = "&tt=" + RellenarConCerosUtils.rellenarConCeros(this._parametros.Total);
            feQR = "&fe=" + subStringUltimosOcho();
            uri = URI_RETENCION_SAT + idQR + reQR + rrQR + ttQR + feQR;

            return uri;
        }



        /// <summary>
        /// Returns the last eight characters of Sello, e.g. a 100-character seal gives zero-based
        /// characters 92 through 99. A seal shorter than eight characters makes Substring throw
        /// ArgumentOutOfRangeException, because the start index goes negative.
        /// </summary>
        private string subStringUltimosOcho()
        {
            

            if (this._parametros.Sello == "" || this._parametros.Sello == null)
            {
                throw new Exception("Sello no declarado");
            }

            // Count() enumerates the string's chars, so it equals Sello.Length.
            int lenth = this._parametros.Sello.Count();
            return this._parametros.Sello.Substring(lenth - 8, 8);
        }

        /// <summary>
        /// Base URL for the 3.3 and 4.0 layouts.
        /// </summary>
        private static string URI_QR_SAT = "https://verificacfdi.facturaelectronica.sat.gob.mx/default.aspx";
        /// <summary>
        /// Base URL for the 1.0 and 2.0 retention layouts; the 3.2 layout uses neither.
        /// </summary>
        private static string URI_RETENCION_SAT = "https://prodretencionverificacion.clouda.sat.gob.mx";
    }
}
