/*
 * Describes one invoice line item and derives text and totals from its transferred and withheld
 * tax lists. Two methods build a printable summary from the product key, the description and one
 * entry per recognised tax; they differ only in where line breaks go. Five private sums feed the
 * read-only Total properties, which recompute on every read. The description methods match only
 * three-digit tax codes, while the sums also accept "1", "2" and "3", so an entry coded "2" counts
 * toward TotalTrasladadoIVA but prints no text. Either list may be null, which both paths treat as
 * empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
using Common.src.Model.ConceptoPorCuentaParte;

namespace Common.src.Model
{
    public class ConceptoModel
    {

        private string _descripcion = "";
        private double totalTrasladadoIVA = 0;
        private double totalTrasladadoIEPS = 0;

        public string RfcACuentaTerceros { get; set; }

        public string NombreACuentaTerceros { get; set; }

        public string NumeroCuentaPredial { get; set; }

        public string InformacionAduaneras { get; set; }

        public string RegimenFiscalACuentaTerceros { get; set; }

        public string DomicilioFiscalACuentaTerceros { get; set; }

        public string ObjetoImp { get; set; }

        public string UUID { get; set; }
        public string ClaveProductoServicio { get; set; }

        public string NumeroIdentificacion { get; set; }

        public double Cantidad { get; set; }

        public string ClaveUnidad { get; set; }

        public string Unidad { get; set; }

        public string Descripcion { get; set; }

        public double ValorUnitario { get; set; }

        public double Importe { get; set; }

        public double Descuento { get; set; }

        public string IdGuidComprobante { get; set; } = "";

        public IList<ConceptoImpuestoRetenidoModel> ConceptoImpuestosRetenidos { get; set; }

        public IList<ConceptoImpuestoTrasladadoModel> ConceptoImpuestosTrasladados { get; set; }

        /// <summary>
        /// Builds one block of text. It starts with the product key and a line break, then the
        /// description with no break after it. Each recognised tax is then appended directly, with
        /// no separator between entries. Transferred taxes print only for "002" (IVA) and "003"
        /// (IEPS); withheld taxes print for "001" (ISR), "002" and "003". Any other code is
        /// skipped. For example, key "01010101", description "Servicio" and one transferred "002"
        /// entry with base 100, rate "0.160000" and amount 16 give "01010101", a line break, then
        /// "ServicioImpuesto Trasladados Base:$100 IVA:0.160000 Importe:$16". Numbers use
        /// double.ToString, so the current culture picks the decimal separator.
        /// </summary>
        public string getDescripcionConceptoClaveImpuestosV33()
        {

            string DescripcionConceptoImpuesto = "";

            if (ClaveProductoServicio != null)
            {

                DescripcionConceptoImpuesto = (DescripcionConceptoImpuesto + "" + (ClaveProductoServicio + Environment.NewLine));
            }

            if (Descripcion != null)
            {
                DescripcionConceptoImpuesto = DescripcionConceptoImpuesto + Descripcion + "";
            }

            if (ConceptoImpuestosTrasladados != null)
            {
                foreach (ConceptoImpuestoTrasladadoModel model in ConceptoImpuestosTrasladados)
                {
                    double baseImpuesto = 0;

                    string tasaCuota = "";

                    double importe = 0;

                    string impuesto = "";

                    impuesto = model.Impuesto;
                    baseImpuesto = model.Base;
                    tasaCuota = model.TasaCouta;
                    importe = model.Importe;

                    if (impuesto == "002")
                    {
                        DescripcionConceptoImpuesto = DescripcionConceptoImpuesto + "Impuesto Trasladados Base:$" + baseImpuesto.ToString() +
                                                     " IVA:" + tasaCuota + " Importe:$" + importe.ToString();
                    }

                    // The IEPS text writes "Base:$ " with a space before the number, which the IVA
                    // text does not.
                    if (impuesto == "003")
                    {
                        DescripcionConceptoImpuesto = DescripcionConceptoImpuesto + "Impuesto Trasladados Base:$ " + baseImpuesto.ToString() +
                                          " IEPS:" + tasaCuota + " Importe:$" + importe.ToString();
                    }
                }
            }

            if (ConceptoImpuestosRetenidos != null)
            {
                foreach (ConceptoImpuestoRetenidoModel model in ConceptoImpuestosRetenidos)
                {
                    double baseImpuestoRetenido = 0;

                    string tasaCuotaRetenido = "";

                    double importeRetenido = 0;

                    string impuestoRetenido = "";

                    impuestoRetenido = model.Impuesto;
                    baseImpuestoRetenido = model.Base;
                    tasaCuotaRetenido = model.TasaCouta;
                    importeRetenido = model.Importe;

                    if (impuestoRetenido == "001")
                    {
                        DescripcionConceptoImpuesto = DescripcionConceptoImpuesto + "Impuesto Retenido Base:$" + baseImpuestoRetenido.ToString() +
                                                      " ISR:" + tasaCuotaRetenido + " Importe:$" + importeRetenido.ToString();
                    }

                    if (impuestoRetenido == "002")
                    {
                        DescripcionConceptoImpuesto = DescripcionConceptoImpuesto + "Impuesto Retenido Base:$" + baseImpuestoRetenido.ToString() +
                                                      " IVA:" + tasaCuotaRetenido + " Importe:$" + importeRetenido.ToString();
                    }

                    if (impuestoRetenido == "003")
                    {
                        DescripcionConceptoImpuesto = DescripcionConceptoImpuesto + "Impuesto Retenido Base:$" + baseImpuestoRetenido.ToString() +
                                                      " IEPS:" + tasaCuotaRetenido + " Importe:$" + importeRetenido.ToString();
                    }
                }
            }

            return DescripcionConceptoImpuesto;
        }


        /// <summary>
        /// Same content and code filters as getDescripcionConceptoClaveImpuestosV33, but the
        /// description and every tax entry also end with Environment.NewLine. Each part therefore
        /// sits on its own line, and the result ends in a line break whenever anything was added.
        /// The earlier example becomes three lines: the key, "Servicio", and the IVA entry. With a
        /// null key, a null description and no matching tax, the result is "".
        /// </summary>
        public string getDescripcionClaveImpuestosV33()
        {

            string DescripcionImpuesto = "";

            if (ClaveProductoServicio != null)
            {

                DescripcionImpuesto = (DescripcionImpuesto + "" + (ClaveProductoServicio + Environment.NewLine));
            }

            if (Descripcion != null)
            {
                DescripcionImpuesto = DescripcionImpuesto + Descripcion + Environment.NewLine;
            }

            if (ConceptoImpuestosTrasladados != null)
            {
                foreach (ConceptoImpuestoTrasladadoModel model in ConceptoImpuestosTrasladados)
                {
                    double baseImpuesto = 0;

                    string tasaCuota = "";

                    double importe = 0;

                    string impuesto = "";

                    impuesto = model.Impuesto;
                    baseImpuesto = model.Base;
                    tasaCuota = model.TasaCouta;
                    importe = model.Importe;

                    if (impuesto == "002")
                    {
                        DescripcionImpuesto = DescripcionImpuesto + "Impuesto Trasladados Base:$" + baseImpuesto.ToString() +
                                                     " IVA:" + tasaCuota + " Importe:$" + importe.ToString() + Environment.NewLine;
                    }

                    if (impuesto == "003")
                    {
                        DescripcionImpuesto = DescripcionImpuesto + "Impuesto Trasladados Base:$ " + baseImpuesto.ToString() +
                                          " IEPS:" + tasaCuota + " Importe:$" + importe.ToString() + Environment.NewLine;
                    }
                }
            }

            if (ConceptoImpuestosRetenidos != null)
            {
                foreach (ConceptoImpuestoRetenidoModel model in ConceptoImpuestosRetenidos)
                {
                    double baseImpuestoRetenido = 0;

                    string tasaCuotaRetenido = "";

                    double importeRetenido = 0;

                    string impuestoRetenido = "";

                    impuestoRetenido = model.Impuesto;
                    baseImpuestoRetenido = model.Base;
                    tasaCuotaRetenido = model.TasaCouta;
                    importeRetenido = model.Importe;

                    if (impuestoRetenido == "001")
                    {
                        DescripcionImpuesto = DescripcionImpuesto + "Impuesto Retenido Base:$" + baseImpuestoRetenido.ToString() +
                                                      " ISR:" + tasaCuotaRetenido + " Importe:$" + importeRetenido.ToString() + Environment.NewLine;
                    }

                    if (impuestoRetenido == "002")
                    {
                        DescripcionImpuesto = DescripcionImpuesto + "Impuesto Retenido Base:$" + baseImpuestoRetenido.ToString() +
                                                      " IVA:" + tasaCuotaRetenido + " Importe:$" + importeRetenido.ToString() + Environment.NewLine;
                    }

                    if (impuestoRetenido == "003")
                    {
                        DescripcionImpuesto = DescripcionImpuesto + "Impuesto Retenido Base:$" + baseImpuestoRetenido.ToString() +
                                                      " IEPS:" + tasaCuotaRetenido + " Importe:$" + importeRetenido.ToString() + Environment.NewLine;
                    }
                }
            }

            return DescripcionImpuesto;
        }


        /// <summary>
        /// Adds the Importe of every transferred entry coded "002" or "2". Other codes, including
        /// "02", are ignored, and a null list gives 0. Entries ("002", 16), ("2", 4) and ("003", 8)
        /// give 20.
        /// </summary>
        double calcularImpuestoTrasladadoIVA()
        {
            var imp = 0.00;
            if (ConceptoImpuestosTrasladados != null)
            {
                foreach (var traslado in ConceptoImpuestosTrasladados)
                {
                    if (traslado.Impuesto == "002" || traslado.Impuesto == "2")
                    {
                        imp = imp + traslado.Importe;
                    }
                }
            }
            return imp;
        }

        /// <summary>
        /// Same walk as the IVA sum, but for codes "003" or "3". The sample entries above give 8.
        /// </summary>
        double calcularImpuestoTrasladadoIEPS()
        {
            var imp = 0.00;
            if (ConceptoImpuestosTrasladados != null)
            {
                foreach (var traslado in ConceptoImpuestosTrasladados)
                {
                    if (traslado.Impuesto == "003" || traslado.Impuesto == "3")
                    {
                        imp = imp + traslado.Importe;
                    }
                }
            }
            return imp;
        }

        /// <summary>
        /// Sums withheld entries coded "002" or "2". The loop variable is named traslado but
        /// iterates the withheld list.
        /// </summary>
        double calcularImpuestoRetenidoIVA()
        {
            var imp = 0.00;
            if (ConceptoImpuestosRetenidos != null)
            {
                foreach (var traslado in ConceptoImpuestosRetenidos)
                {
                    if (traslado.Impuesto == "002" || traslado.Impuesto == "2")
                    {
                        imp = imp + traslado.Importe;
                    }
                }
            }
            return imp;
        }

        /// <summary>
        /// Sums withheld entries coded "003" or "3"; a null list gives 0.
        /// </summary>
        double calcularImpuestoRetenidoIEPS()
        {
            var imp = 0.00;
            if (ConceptoImpuestosRetenidos != null)
            {
                foreach (var traslado in ConceptoImpuestosRetenidos)
                {
                    if (traslado.Impuesto == "003" || traslado.Impuesto == "3")
                    {
                        imp = imp + traslado.Importe;
                    }
                }
            }

            return imp;
        }

        /// <summary>
        /// Sums withheld entries coded "001" or "1"; withheld ("001", 10) and ("1", 5) give 15.
        /// </summary>
        double calcularImpuestoRetenidoISR()
        {
            var imp = 0.00;
            if (ConceptoImpuestosRetenidos != null)
            {
                foreach (var traslado in ConceptoImpuestosRetenidos)
                {
                    if (traslado.Impuesto == "001" || traslado.Impuesto == "1")
                    {
                        imp = imp + traslado.Importe;
                    }
                }
            }
            return imp;
        }

        /// <summary>
        /// Computed on every read from the current list, so it follows later edits to
        /// ConceptoImpuestosTrasladados. There is no setter, so the total cannot be assigned; the
        /// other four totals work the same way.
        /// </summary>
        public double TotalTrasladadoIVA
        {
            get { return calcularImpuestoTrasladadoIVA(); }
        }

        public double TotalTrasladoIEPS
        {
            get { return calcularImpuestoTrasladadoIEPS(); }
        }

        public double TotalRetenidoIVA
        {
            get { return calcularImpuestoRetenidoIVA(); }
        }

        public double TotalRetenidoIEPS
        {
            get { return calcularImpuestoRetenidoIEPS(); }
        }

        public double TotalRetenidoISR
        {
            get { return calcularImpuestoRetenidoISR(); }
        }

        public string Procedencia { get; set; }


        public string IdGuidConcepto { get; set; }

        public ComprobanteModel Listado { get; set; }

        public ComprobanteModel ComprobanteModel { get; set; }


        public PorCuentaTerceroModel PorCuentaTerceroModel { get; set; }


    }
}
