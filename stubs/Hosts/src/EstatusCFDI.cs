// Replacements of the outside servers (stubs/Hosts): the SAT's CFDI status service (SAT_ESTATUS_CFDI_URL,
// POST /ConsultaCFDIService.svc, operation Consulta). The printed expression ?re=&rr=&tt=&id=[&fe=] is looked
// up in the CFDI store: Vigente, Cancelado (UUID in the cancelled list) or No Encontrado; always HTTP 200.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security;
using System.Xml;

namespace Hosts
{
    /// <summary>
    /// Imitates the SAT's CFDI status query. Atender takes expresionImpresa from the SOAP body and
    /// Campos splits it into fields. The CFDI with that id is reported only if it is not a
    /// withholding and its issuer, its receiver, its total to two decimals and, when fe is given,
    /// the end of its seal all match; otherwise the answer is No Encontrado, with code 601 for an
    /// unusable expression and 602 for a mismatch.
    /// </summary>
    internal class EstatusCFDI
    {
        private const string OBTENIDO = "S - Comprobante obtenido satisfactoriamente.";
        private readonly Datos _datos;

        public EstatusCFDI(Datos datos)
        {
            _datos = datos;
        }

        public Respuesta Atender(Peticion peticion)
        {
            string expresion = null;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(peticion.Cuerpo);
                // Dentro del CDATA el texto llega tal cual: un & de un RFC viene como los cinco caracteres &amp;.
                expresion = doc.GetElementsByTagName("expresionImpresa", "http://tempuri.org/")[0]?.InnerText;
            }
            catch (XmlException)
            {
            }
            Dictionary<string, string> campos = Campos(expresion);
            if (!campos.ContainsKey("re") || !campos.ContainsKey("rr") || !campos.ContainsKey("tt") || !campos.ContainsKey("id")
                || !decimal.TryParse(campos["tt"].Replace("$", "").Replace(",", ""), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal total))
            {
                return Resultado("N - 601: La expresión impresa proporcionada no es válida.", "No Encontrado", "", "");
            }

            Cfdi cfdi = _datos.Almacen.Buscar(campos["id"]);
            bool coincide = cfdi != null && !cfdi.Retencion
                && string.Equals(cfdi.RfcEmisor, campos["re"], StringComparison.OrdinalIgnoreCase)
                && string.Equals(cfdi.RfcReceptor, campos["rr"], StringComparison.OrdinalIgnoreCase)
                && Math.Round(cfdi.Total, 2) == Math.Round(total, 2)
                && (!campos.ContainsKey("fe") || cfdi.Sello.EndsWith(campos["fe"], StringComparison.Ordinal));
            if (!coincide)
                return Resultado("N - 602: Comprobante no encontrado.", "No Encontrado", "", "");
            if (cfdi.Cancelado)
                return Resultado(OBTENIDO, "Cancelado", cfdi.EsCancelable, cfdi.EstatusCancelacion);
            return Resultado(OBTENIDO, "Vigente", cfdi.EsCancelable, "");
        }

        /// <summary>
        /// ?re=A&amp;amp;B010101AB1&amp;rr=...: el &amp;amp; es parte del valor; un &amp; sin "=" detrás también
        /// (un RFC con &amp; enviado sin escapar).
        /// </summary>
        private static Dictionary<string, string> Campos(string expresion)
        {
            var campos = new Dictionary<string, string>();
            string ultimo = null;
            foreach (string parte in (expresion ?? "").Trim().TrimStart('?').Replace("&amp;", "\u0001").Split('&'))
            {
                string texto = parte.Replace("\u0001", "&");
                int igual = texto.IndexOf('=');
                if (igual > 0)
                {
                    ultimo = texto.Substring(0, igual).Trim().ToLowerInvariant();
                    campos[ultimo] = texto.Substring(igual + 1).Trim();
                }
                else if (ultimo != null)
                {
                    campos[ultimo] += "&" + texto;
                }
            }
            return campos;
        }

        private static Respuesta Resultado(string codigo, string estado, string esCancelable, string estatusCancelacion)
        {
            return Respuesta.Xml(200,
                "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><ConsultaResponse xmlns=\"http://tempuri.org/\">" +
                "<ConsultaResult xmlns:a=\"http://schemas.datacontract.org/2004/07/Sat.Cfdi.Negocio.ConsultaCfdi.Servicio\" xmlns:i=\"http://www.w3.org/2001/XMLSchema-instance\">" +
                "<a:CodigoEstatus>" + SecurityElement.Escape(codigo) + "</a:CodigoEstatus>" +
                "<a:EsCancelable>" + SecurityElement.Escape(esCancelable) + "</a:EsCancelable>" +
                "<a:Estado>" + estado + "</a:Estado>" +
                "<a:EstatusCancelacion>" + SecurityElement.Escape(estatusCancelacion) + "</a:EstatusCancelacion>" +
                "<a:ValidacionEFOS>200</a:ValidacionEFOS>" +
                "</ConsultaResult></ConsultaResponse></s:Body></s:Envelope>");
        }
    }
}
