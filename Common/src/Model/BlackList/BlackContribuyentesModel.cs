/*
 * Gathers one taxpayer's list data: RFC, name and person type, plus three child lists of credit,
 * location and nonexistent-operation entries. Each list defaults to an empty list, so callers can
 * add entries without a null check. The string flags and identifiers also start out as empty
 * strings rather than null.
 */
using System;
using System.Collections.Generic;

namespace Common.src.Model.BlackList
{
    public class BlackContribuyentesModel
    {
        public String RFC { get; set; } = "";
        public String RazonSocial { get; set; } = "";
        public String TipoPersona { get; set; } = "";
        /// <summary>
        /// The initializer stamps the local clock time when the object is constructed, so the value
        /// reflects creation time unless it is assigned later.
        /// </summary>
        public DateTime FechaActualizacion { get; set; } = DateTime.Now;
        public List<BlackCreditosModel> Creditos { get; set; } =new List<BlackCreditosModel>();
        public List<BlackLocalizacionesModel> Locaalizaciones { get; set; } = new List<BlackLocalizacionesModel>();
        public List<BlackOperacionesInexistentesModel> OperacionesInexistentes { get; set; } = new List<BlackOperacionesInexistentesModel>();
        public string IsCreditos { get; set; } = "";
        public string IsLocalizaciones { get; set; } = "";
        public string IsOperacionesInexistentes { get; set; } = "";
        public string IsEstatusSAT { get; set; } = "";
        public string IsLCO { get; set; } = "";
        public string IdGuidContribuyente { get; set; } = "";
        public string OrigenProcedencia { get; set; } = "";
    }
}
