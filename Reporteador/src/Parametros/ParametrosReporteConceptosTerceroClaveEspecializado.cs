/*
 * Holds, for the specialized concept report, one comprobante, a list of comprobantes, and one
 * sequence of holder objects per concept key plus a catch-all ParametrosConceptosClaveOtros
 * sequence. It has no constructor or initializers, so every property is null until a caller
 * assigns it; the builder's default instance therefore has only null sequences. The holder types
 * come from three namespaces: the ConceptosClaves folder, Especializado, and the root Parametros
 * namespace. Members mix short and fully qualified forms, but they name the same types.
 */
using Common.src.Model;
using Common.src.Model.AerolineasM;
using Common.src.Model.Impuestos_locales;
using System.Collections.Generic;

namespace Reporteador.src.Parametros
{
    public class ParametrosReporteConceptosTerceroClaveEspecializado
    {
        /// <summary>
        /// Comprobante and ListaComprobantes are independent properties, and nothing here keeps
        /// them consistent with each other or with the holders' own Comprobante values.
        /// </summary>
        public ComprobanteModel Comprobante { get; set; }

        public IEnumerable<ComprobanteModel> ListaComprobantes { get; set; }

        public IEnumerable<Especializado.ParametrosConceptosClave90111501> ParametrosConceptosClave90111501 { get; set; }

        public IEnumerable<Especializado.ParametrosConceptosClave80141628> ParametrosConceptosClave80141628 { get; set; }

        public IEnumerable<Especializado.ParametrosConceptosClave78111502> ParametrosConceptosClave78111502 { get; set; }

        /// <summary>
        /// The only sequence whose element type lives in the root Reporteador.src.Parametros
        /// namespace, so it needs no Especializado prefix.
        /// </summary>
        public IEnumerable<ParametrosConceptosClave90121502> ParametrosConceptosClave90121502 { get; set; }

        /// <summary>
        /// The fully qualified name here resolves to the same ConceptosClaves types that the
        /// shorter Especializado.ConceptosClaves form names below.
        /// </summary>
        public IEnumerable<Reporteador.src.Parametros.Especializado.ConceptosClaves.ParametrosConceptosClave80131500> ParametrosConceptosClave80131500 { get; set; }
        public IEnumerable<Reporteador.src.Parametros.Especializado.ConceptosClaves.ParametrosConceptosClave78111808> ParametrosConceptosClave78111808 { get; set; }
        public IEnumerable<Reporteador.src.Parametros.Especializado.ConceptosClaves.ParametrosConceptosClave80141627> ParametrosConceptosClave80141627 { get; set; }

        public IEnumerable<Reporteador.src.Parametros.Especializado.ConceptosClaves.ParametrosConceptosClave82101603> ParametrosConceptosClave82101603 { get; set; }

        public IEnumerable<Reporteador.src.Parametros.Especializado.ConceptosClaves.ParametrosConceptosClave90151701> ParametrosConceptosClave90151701 { get; set; }

        public IEnumerable<Reporteador.src.Parametros.Especializado.ConceptosClaves.ParametrosConceptosClave90151602> ParametrosConceptosClave90151602 { get; set; }

        public IEnumerable<Reporteador.src.Parametros.Especializado.ConceptosClaves.ParametrosConceptosClave82101801> ParametrosConceptosClave82101801 { get; set; }

        public IEnumerable<Especializado.ConceptosClaves.ParametrosConceptosClave78111500> ParametrosConceptosClave78111500 { get; set; }

        public IEnumerable<Especializado.ConceptosClaves.ParametrosConceptosClave84131517> ParametrosConceptosClave84131517 { get; set; }

        public IEnumerable<Especializado.ConceptosClaves.ParametrosConceptosClave90121500> ParametrosConceptosClave90121500 { get; set; }

        public IEnumerable<Especializado.ConceptosClaves.ParametrosConceptosClave78101604> ParametrosConceptosClave78101604 { get; set; }

        public IEnumerable<Especializado.ConceptosClaves.ParametrosConceptosClave93151507> ParametrosConceptosClave93151507 { get; set; }

        public IEnumerable<Especializado.ConceptosClaves.ParametrosConceptosClave83111501> ParametrosConceptosClave83111501 { get; set; }
        public IEnumerable<Especializado.ConceptosClaves.ParametrosConceptosClave83111507> ParametrosConceptosClave83111507 { get; set; }

        public IEnumerable<Especializado.ConceptosClaves.ParametrosConceptosClave84101700> ParametrosConceptosClave84101700 { get; set; }

        public IEnumerable<Especializado.ConceptosClaves.ParametrosConceptosClave81112501> ParametrosConceptosClave81112501 { get; set; }

        public IEnumerable<Especializado.ConceptosClaves.ParametrosConceptosClave25101503> ParametrosConceptosClave25101503 { get; set; }

        public IEnumerable<Especializado.ConceptosClaves.ParametrosConceptosClave80141601> ParametrosConceptosClave80141601 { get; set; }

        public IEnumerable<Especializado.ConceptosClaves.ParametrosConceptosClave43211507> ParametrosConceptosClave43211507 { get; set; }

        public IEnumerable<Especializado.ConceptosClaves.ParametrosConceptosClave78111802> ParametrosConceptosClave78111802 { get; set; }

        public IEnumerable<Especializado.ConceptosClaves.ParametrosConceptosClave90121800> ParametrosConceptosClave90121800 { get; set; }

        /// <summary>
        /// The property name drops the leading zero of its element type
        /// ParametrosConceptosClave01010101, so a text search on the type name alone will not find
        /// it.
        /// </summary>
        public IEnumerable<Especializado.ConceptosClaves.ParametrosConceptosClave01010101> ParametrosConceptosClave1010101 { get; set; }

        public IEnumerable<Especializado.ConceptosClaves.ParametrosConceptosClave80101508> ParametrosConceptosClave80101508 { get; set; }

        public IEnumerable<Especializado.ConceptosClaves.ParametrosConceptosClave56101700> ParametrosConceptosClave56101700 { get; set; }

        public IEnumerable<Especializado.ConceptosClaves.ParametrosConceptosClave43211500> ParametrosConceptosClave43211500 { get; set; }

        public IEnumerable<Especializado.ConceptosClaves.ParametrosConceptosClave43231500> ParametrosConceptosClave43231500 { get; set; }

        public IEnumerable<Especializado.ConceptosClaves.ParametrosConceptosClave40101701> ParametrosConceptosClave40101701 { get; set; }

        public IEnumerable<Especializado.ConceptosClaves.ParametrosConceptosClave44121600> ParametrosConceptosClave44121600 { get; set; }

        /// <summary>
        /// Catch-all sequence using the ParametrosConceptosClaveOtros holder, which has the same
        /// four-model shape as the keyed holders.
        /// </summary>
        public IEnumerable<Especializado.ParametrosConceptosClaveOtros> ParametrosConceptosClaveOtros { get; set; }
    }
}
