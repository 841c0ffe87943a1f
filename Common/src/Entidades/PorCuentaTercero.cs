/*
 * Holds a third party's RFC and name for a line item, linked to the Concepto by IdGuidConcepto and
 * to the invoice by UUID, both normalized through ConvertToLower.UUID on write and read. It also
 * carries its transferred-tax rows as a collection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common.src.Utilerias;


namespace Common.src.Entidades
{
    [Table("PorCuentaTerceros")]
    public class PorCuentaTercero
    {
        /// <summary>
        /// Stored as given, with no conversion and no Key attribute.
        /// </summary>
        public string IdPorCuentaTercero { get; set; }
        public string Version { get; set; }

        public string RFC { get; set; }
        public string Nombre { get; set; }
        public string Procedencia { get; set; }
        /// <summary>
        /// Exposed as IEnumerable, so the rows can be read or replaced as a whole but not added to
        /// through this property; it is null until assigned.
        /// </summary>
        public IEnumerable<PorCuentaTerceroTrasladado> PorCuentaTerceroTrasladados { get; set; }

        private string idGuidConcepto;
        public string IdGuidConcepto
        {
            get { return ConvertToLower.UUID(idGuidConcepto); }
            set { idGuidConcepto = ConvertToLower.UUID(value); }
        }

        private string uuid;
        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID
        {
            get { return ConvertToLower.UUID(uuid); }
            set { uuid = ConvertToLower.UUID(value); }
        }
    }
}
