/*
 * Holds the parameters of a query, filled from a ConsultaParametrosBuilder by the main
 * constructor. Properties with only a getter can get values only there, so an object made with the
 * parameterless constructor keeps their defaults. Properties with setters can be assigned
 * afterwards. This includes Logos, DataID, DataKey and connection, which the builder constructor
 * never touches.
 */
using Common.Enum;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Model;
using Common.src.Model.Consultas;
using System;
using System.Data;
using Negocio.src.Models.Auth;
using Common.src.Model.Catalogos;
using System.Collections.Generic;
using Common.src.Entidades;
using Complemento = Common.Enum.Complemento;
using ModoBusqueda = SolsaRen.TipoBusqueda;

namespace Negocio.src.Models.Builders
{
    public class ConsultaParametrosCS
    {
        public IEnumerable<LogoModel> Logos { get; set; }
        public string TOKEN { get; set; }
        public string TipoDatoConsulta { get; set; }
        public string DataID { get; set; }
        public string DataKey{ get; set; }

        public bool IsExportacionMasiva { get; set; }

        public Configuracion Configuracion { get; set; } = null;
        public bool IsMetadata { get; set; } = false;
        public TipoDescargaWS TipoDescargaWS { get; set; }
        /// <summary>
        /// No constructor assigns connection, so it stays null until set directly.
        /// </summary>
        public IDbConnection connection { get; set; } = null;
        public Credenciales SATCredenciales { get; }
        public Credenciales CSCredenciales { get; set; }
        public UriRequest UriRequest { get; set; }
        public DateTime FechaInicio { get; }
        public DateTime FechaFinal { get; }
        public Status Status { get; }
        public TipoDoc TipoDoc { get; }
        public ModoBusqueda ModoBusqueda { get; }
        public Complemento Complemento { get; }
        public string BusquedaRFC { get; set; }
        public List<string> BusquedaRFCs { get; }
        public Movimiento Tipo { get; }
        public string Folio { get; }
        public List<string> Folios { get; set; }
        public TipoConfiguracionConsulta TipoConfiguracion { get; set; }
        public string UUIDConsulta { get; }
        /// <summary>
        /// UUIDConsultas has a private setter, so within this class only the builder constructor
        /// assigns it.
        /// </summary>
        public List<string> UUIDConsultas { get; private set; }

        /// <summary>
        /// Copies builder values one to one, with two renames: Complementos becomes Complemento and
        /// Movimiento becomes Tipo. The lists Folios, UUIDConsultas and BusquedaRFCs are assigned
        /// by reference, so this object and the builder share the same list instances.
        /// </summary>
        public ConsultaParametrosCS(ConsultaParametrosBuilder consultaParametrosBuilder)
        {
            this.SATCredenciales = consultaParametrosBuilder.SATCredenciales;
            this.CSCredenciales = consultaParametrosBuilder.CSCredenciales;
            this.FechaInicio = consultaParametrosBuilder.FechaInicio;
            this.FechaFinal = consultaParametrosBuilder.FechaFinal;
            this.Status = consultaParametrosBuilder.Status;
            this.TipoDoc = consultaParametrosBuilder.TipoDoc;
            this.ModoBusqueda = consultaParametrosBuilder.ModoBusqueda;
            this.Complemento = consultaParametrosBuilder.Complementos;
            this.BusquedaRFC = consultaParametrosBuilder.BusquedaRFC;
            this.Tipo = consultaParametrosBuilder.Movimiento;
            this.Folio = consultaParametrosBuilder.Folio;
            this.Folios = consultaParametrosBuilder.Folios;
            this.TipoConfiguracion = consultaParametrosBuilder.TipoConfiguracionConsulta;
            this.UUIDConsulta = consultaParametrosBuilder.UUIDConsulta;
            this.UUIDConsultas = consultaParametrosBuilder.UUIDConsultas;
            this.UriRequest = consultaParametrosBuilder.UriRequest;
            this.TipoDescargaWS = consultaParametrosBuilder.TipoDescargaWS;
            this.BusquedaRFCs = consultaParametrosBuilder.BusquedaRFCs;
            this.IsMetadata = consultaParametrosBuilder.IsMetadata;
            this.Configuracion = consultaParametrosBuilder.Configuracion;
            this.IsExportacionMasiva = consultaParametrosBuilder.IsExportacionMasiva;
            this.TOKEN = consultaParametrosBuilder.TOKEN;
            this.TipoDatoConsulta = consultaParametrosBuilder.TipoDatoConsulta;
        }

        /// <summary>
        /// Leaves every property at its default, so get-only members stay at type defaults. For
        /// example, SATCredenciales is null and FechaInicio is DateTime.MinValue.
        /// </summary>
        public ConsultaParametrosCS()
        {
        }
    }
}
