/*
 * Holds every value a query needs as plain public properties with no logic of its own: two
 * credential sets, a date range, status, document type, search mode, complement, RFC, folio and
 * UUID filters, and export settings. Nothing is validated or given a default here.
 */
using Common.Enum;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Model.Consultas;
using Negocio.src.Models.Auth;
using System;
using System.Collections.Generic;
using WSDescargaMasivaSAT.src;
using ModoBusqueda = SolsaRen.TipoBusqueda;

namespace Negocio.src.Models.Builders
{
    /// <summary>
    /// Collects the values of a query; ConsultaParametrosCS and ConsultaParametrosSAT copy them
    /// when they are built from it.
    /// </summary>
    public class ConsultaParametrosBuilder
    {
        public Credenciales SATCredenciales { get; set; }
        public Credenciales CSCredenciales { get; set; }
        /// <summary>
        /// The DateTime properties hold DateTime.MinValue until a caller sets them.
        /// </summary>
        public DateTime FechaInicio { get; set; }
        public DateTime FechaFinal { get; set; }
        public Status Status { get; set; }
        public TipoDoc TipoDoc { get; set; }
        public ModoBusqueda ModoBusqueda { get; set; }
        public Complemento Complementos { get; set; }
        public string BusquedaRFC { get; set; }
        /// <summary>
        /// Single values sit beside list forms (BusquedaRFC/BusquedaRFCs, Folio/Folios,
        /// UUIDConsulta/UUIDConsultas); the lists stay null until assigned.
        /// </summary>
        public List<string> BusquedaRFCs { get; set; }
        public Movimiento Movimiento { get; set; }
        public string Folio { get; set; }
        public List<string> Folios { get; set; }
        public TipoConfiguracionConsulta TipoConfiguracionConsulta { get; set; }
        public string UUIDConsulta { get; set; }
        public List<string> UUIDConsultas { get; set; }
        public UriRequest UriRequest { get; set; }
        public TipoDescargaWS TipoDescargaWS { get; set; }
        public bool IsMetadata { get; set; }
        public Configuracion Configuracion { get; set; }
        public bool IsExportacionMasiva { get; set; }
        public string TOKEN { get; set; }
        public string TipoDatoConsulta { get; set; }
        public TipoSolicitud tipoSolicitud { get; set; }
    }
}
