/*
 * Groups an invoice's transferred and withheld tax lists with their totals. Both lists start empty
 * rather than null, so callers can enumerate them at once. The two totals are stored values and
 * are not derived from the lists.
 */
using System.Collections.Generic;

namespace Common.src.Model
{
    public class ImpuestoModel
    {
        public List<ImpuestosTrasladadosModel> ImpuestosTrasladados { get; set; } = new List<ImpuestosTrasladadosModel>();

        public List<ImpuestosRetenidosModel> ImpuestosRetenidos { get; set; } = new List<ImpuestosRetenidosModel>();

        public string UUID { get; set; }

        public double TotalImpuestosTrasladados { get; set; }

        public double TotalImpuestosRetenidos { get; set; }

        public string Procedencia { get; set; }

        public string IdGuidImpuesto { get; set; }

        public string IdGuidComprobante { get; set; } = "";
    }
}
