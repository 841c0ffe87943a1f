/*
 * Describes one document paid by a payment, with its amounts, link ids, and lists of its withheld
 * and transferred taxes. getDescripcionImpuestosDR turns these lists into a single multi-line
 * text, placing transferred taxes first and withheld ones after, each as a four-line block. The
 * text is built by concatenation with Double.ToString and string.Format, so numbers follow the
 * current culture's format.
 */
using System;
using System.Collections.Generic;

namespace Common.src.Model.Pago
{
    public class DocumentoRelacionadoModel
    {

        public String UUID { get; set; }
        public String IdDocumento { get; set; }
        public String Serie { get; set; }
        public String Folio { get; set; }
        public String Moneda { get; set; }
        public DateTime FechaPago { get; set; }
        public String TipoCambio { get; set; }
        public String MetodoPago { get; set; }
        public String NumeroParcialidad { get; set; }
        public Double ImporteSaldoAnterior { get; set; }
        public Double ImportePagado { get; set; }
        public Double ImporteSaldoInsoluto { get; set; }

        public Double EquivalenciaDR { get; set; }
        public string ObjetoImpDR { get; set; }
        public String IdGuidPago { get; set; }
        public String IdGuidDR { get; set; }
        public string Procedencia { get; set; }

        /// <summary>
        /// Either list may be null; getDescripcionImpuestosDR treats a null list differently from
        /// an empty one.
        /// </summary>
        public List<PagoRetencionesDRModel> PagoRetencionDR { get; set; }
        public List<PagoTrasladosDRModel> PagoTrasladadoDR { get; set; }

        /// <summary>
        /// Builds the tax text from PagoTrasladadoDR and then PagoRetencionDR. A null list adds
        /// nothing, an empty list adds four line breaks, and a filled list adds one block per entry
        /// whose ImpuestoDR matches a handled code. For example, one transfer with ImpuestoDR
        /// "002", base 100, rate 0.16 and amount 16 yields four lines: base $100, the factor text,
        /// IVA:0.16 and Importe:$16, each ending in a newline.
        /// </summary>
        public String getDescripcionImpuestosDR()
        {
            string impuestosTraslado = "";

            if (PagoTrasladadoDR != null)
            {
                if (PagoTrasladadoDR.Count == 0)
                {
                    // An empty list adds four line breaks, the same number a full block emits.
                    impuestosTraslado += Environment.NewLine + Environment.NewLine + Environment.NewLine + Environment.NewLine;
                }
                else
                {
                    foreach (PagoTrasladosDRModel traslado in PagoTrasladadoDR)
                    {
                        // These locals are reset for each entry and copied from it. The rate is
                        // printed as is, so 0.16 shows as 0.16 and not as a percentage.
                        double totalImpuestoBaseTraslado = 0, totalImpuestoTasa = 0, totalImpuestoImporte = 0;
                        String totalImpuestoImpuesto = "";
                        string tipoFactor = "";

                        totalImpuestoImpuesto = traslado.ImpuestoDR;
                        totalImpuestoBaseTraslado = traslado.BaseDR;
                        totalImpuestoTasa = traslado.TasaOCuotaDR;
                        totalImpuestoImporte = traslado.ImporteDR;
                        tipoFactor = traslado.TipoFactorDR;

                        // ImpuestoDR "002" is labeled IVA and "003" IEPS. The checks are separate
                        // ifs, and any other code adds nothing for that entry.
                        if(totalImpuestoImpuesto == "002")
                        {
                            impuestosTraslado += "Impuesto Traslado Base:$"+totalImpuestoBaseTraslado.ToString() + Environment.NewLine +
                                                 "Tipo Factor:" + tipoFactor + Environment.NewLine +
                                                 "IVA:" + totalImpuestoTasa.ToString() + Environment.NewLine +
                                                 "Importe:$" + totalImpuestoImporte.ToString() + Environment.NewLine;
                        }

                        if (totalImpuestoImpuesto == "003")
                        {
                            impuestosTraslado += "Impuesto Traslado Base:$" + totalImpuestoBaseTraslado.ToString() + Environment.NewLine +
                                                 "Tipo Factor:" + tipoFactor + Environment.NewLine +
                                                 "IEPS:" + totalImpuestoTasa.ToString() + Environment.NewLine +
                                                 "Importe:$" + totalImpuestoImporte.ToString() + Environment.NewLine;
                        }

                    }

                }
            }

            // Withheld taxes follow the transferred ones in the same string and use the same rules
            // for null and empty lists.
            if (PagoRetencionDR != null)
            {
                if (PagoRetencionDR.Count == 0)
                {
                    impuestosTraslado += Environment.NewLine + Environment.NewLine + Environment.NewLine + Environment.NewLine;
                }
                else
                {
                    foreach (PagoRetencionesDRModel traslado in PagoRetencionDR)
                    {
                        double totalImpuestoBaseTraslado = 0, totalImpuestoTasa = 0, totalImpuestoImporte = 0;
                        String totalImpuestoImpuesto = "";
                        string tipoFactor = "";

                        totalImpuestoImpuesto = traslado.ImpuestoDR;
                        totalImpuestoBaseTraslado = traslado.BaseDR;
                        totalImpuestoTasa = traslado.TasaOCuotaDR;
                        totalImpuestoImporte = traslado.ImporteDR;
                        tipoFactor = traslado.TipoFactorDR;

                        // Here "001" is labeled ISR, alongside "002" as IVA and "003" as IEPS. The
                        // rate goes through string.Format, which formats it in the current culture
                        // like ToString.
                        if (totalImpuestoImpuesto == "001")
                        {
                            impuestosTraslado += "Impuesto Retenido Base:$" + totalImpuestoBaseTraslado.ToString() + Environment.NewLine +
                                                 "Tipo Factor:" + tipoFactor + Environment.NewLine +
                                                 string.Format("ISR:{0}", totalImpuestoTasa) + Environment.NewLine +
                                                 "Importe:$" + totalImpuestoImporte.ToString() + Environment.NewLine;
                        }

                        if (totalImpuestoImpuesto == "002")
                        {
                            impuestosTraslado += "Impuesto Retenido Base:$" + totalImpuestoBaseTraslado.ToString() + Environment.NewLine +
                                                 "Tipo Factor:" + tipoFactor + Environment.NewLine +
                                                 string.Format("IVA:{0}", totalImpuestoTasa) + Environment.NewLine +
                                                 "Importe:$" + totalImpuestoImporte.ToString() + Environment.NewLine;
                        }

                        if (totalImpuestoImpuesto == "003")
                        {
                            impuestosTraslado += "Impuesto Retenido Base:$" + totalImpuestoBaseTraslado.ToString() + Environment.NewLine +
                                                 "Tipo Factor:" + tipoFactor + Environment.NewLine +
                                                 string.Format("IEPS:{0}", totalImpuestoTasa) + Environment.NewLine +
                                                 "Importe:$" + totalImpuestoImporte.ToString() + Environment.NewLine;
                        }

                    }
                }
            }
                // Returns an empty string when both lists are null or contain only unmatched
                // codes.
                return impuestosTraslado;
        }

    }
}
