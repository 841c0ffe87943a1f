/*
 * Groups CFDIRelacionadoModel items under one TipoRelacion, with owner identifiers and a
 * ComprobanteModel in Listado.
 */
using System.Collections.Generic;

namespace Common.src.Model
{
    public class CFDIRelacionadosModel
    {
        /// <summary>
        /// Defaults to an empty string rather than null.
        /// </summary>
        public string IdGuidComprobante { get; set; } = "";
        public string TipoRelacion { get; set; }
        /// <summary>
        /// Not initialized, so it is null until a list is assigned.
        /// </summary>
        public List<CFDIRelacionadoModel> CFDIRelacionado { get; set; }
        public string IdGuidRelacionados { get; set; }
        public string Procedencia { get; set; }
        public string UUID { get; set; }
        public ComprobanteModel Listado { get; set; }
    }
}
