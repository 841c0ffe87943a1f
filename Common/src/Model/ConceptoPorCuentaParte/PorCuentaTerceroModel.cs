/*
 * Groups a third-party concept, tied to its concept by IdGuidConcepto, with its lists of
 * transferred and withheld tax items.
 */
using System.Collections.Generic;

namespace Common.src.Model.ConceptoPorCuentaParte
{
    public class PorCuentaTerceroModel
    {
        public string IdPorCuentaTercero { get; set; }
        public string Version { get; set; }
        public string RFC { get; set; }
        public string Nombre { get; set; }
        public string Procedencia { get; set; }
        public string IdGuidConcepto { get; set; }
        public string UUID { get; set; }
        /// <summary>
        /// Plain fields with no initializer, so both lists are null until some caller assigns them.
        /// </summary>
        public IList<PorCuentaTerceroTrasladadoModel> porCuentaTerceroTrasladadoModels;
        public IList<PorCuentaTerceroRetenidoModel> porCuentaTerceroRetenidoModels;
    }
}
