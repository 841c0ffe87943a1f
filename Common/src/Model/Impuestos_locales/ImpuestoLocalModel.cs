/*
 * Holds a document's local taxes: the withheld and transferred line lists plus their two totals,
 * with GUID strings for the voucher and the local-tax record.
 */
using System;
using System.Collections.Generic;

namespace Common.src.Model.Impuestos_locales
{
    public class ImpuestoLocalModel
    {
        /// <summary>
        /// Both lists start empty rather than null, so lines can be added at once.
        /// </summary>
        public List<ImpuestoLocalRetenidoModel> ImpuestoLocalRetenidos { get; set; } = new List<ImpuestoLocalRetenidoModel>();
        public List<ImpuestoLocalTrasladadoModel> ImpuestoLocalTraslados { get; set; } = new List<ImpuestoLocalTrasladadoModel>();
        public string IdGuidComprobante { get; set; } = "";
        public string IdGuidImpuestoLocal { get; set; }
        public string Version { get; set; }
        public double TotalImpuestosTrasladados { get; set; }
        public double TotalImmpuestosRetenidos { get; set; }
        public string Procedencia { get; set; }
        public string UUID { get; set; }
    }
}
