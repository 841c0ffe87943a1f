/*
 * Holds the subset of builder values for the SAT-side query: credentials, date range, status,
 * request type, RFC and configuration, all copied by the constructor.
 */
using Common.Enum;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Negocio.src.Models.Auth;
using WSDescargaMasivaSAT.src;
using System;

namespace Negocio.src.Models.Builders
{
    public class ConsultaParametrosSAT
    {
        public Configuracion Configuracion { get; set; } = null;
        public Credenciales SATCredenciales { get; }
        public DateTime FechaInicio { get; }
        /// <summary>
        /// The builder's FechaFinal also fills a non-nullable DateTime in ConsultaParametrosCS, so
        /// this constructor always stores a value here despite the nullable type.
        /// </summary>
        public DateTime? FechaFinal { get; }
        public Status Status { get; }
        public TipoSolicitud TipoSolicitud { get; }
        public string BusquedaRFC { get; }

        public ConsultaParametrosSAT(ConsultaParametrosBuilder consultaParametrosBuilder)
        {
            this.SATCredenciales = consultaParametrosBuilder.SATCredenciales;
            this.FechaInicio = consultaParametrosBuilder.FechaInicio;
            this.FechaFinal = consultaParametrosBuilder.FechaFinal;
            this.Status = consultaParametrosBuilder.Status;
            this.TipoSolicitud = consultaParametrosBuilder.tipoSolicitud;
            this.BusquedaRFC = consultaParametrosBuilder.BusquedaRFC;
            Configuracion = consultaParametrosBuilder.Configuracion;
        }
    }
}
