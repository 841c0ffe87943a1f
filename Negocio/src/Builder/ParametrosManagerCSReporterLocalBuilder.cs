/*
 * Holds the inputs for processing a locally listed CFDI. The constructor copies every value it
 * needs from a ParametrosManagerCSReporter through that object's getters: connection, comprobante,
 * XML path, movement, listing type, processing date, configuration, export flag, companies, logos,
 * SAT metadata and metadata flag. After construction the values are read back through get methods.
 * Only the comprobante can be swapped, through setComprobanteCFDI. ValidacionesAPICFDI, Status,
 * Cancelable and EstatusCancelacion are not filled by the constructor and stay null until a caller
 * assigns them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CFDI.src;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Catalogos;
using Common.src.Model.Configuraciones;
using Negocio.src.Models;

namespace Negocio.src.Builder
{
    public class ParametrosManagerCSReporterLocalBuilder
    {
        /// <summary>
        /// Starts as LISTADO_LOCAL and has no setter, so the TipoProcedencia property always
        /// reports LISTADO_LOCAL whatever the source parameters held.
        /// </summary>
        private TipoProcedencia _procedencia = TipoProcedencia.LISTADO_LOCAL;

        private IDbConnection connection;
        private Comprobante ComprobanteCFDI;
        private SolsaRen.CFDIMeta Metadata;
        private String PathXML;
        public IEnumerable<EmpresaModel> Empresas;
        public String Movimiento;
        private String IsTipoListado;
        private DateTime fechaProcesado;

        public IEnumerable<LogoModel> Logos { get; set; }

        public TipoProcedencia TipoProcedencia => _procedencia;
        public ParametrosValidaciones ValidacionesAPICFDI { get; set; }
        public string Status { get; set; }
        public string Cancelable { get; set; }
        public string EstatusCancelacion { get; set; }

        public Configuracion configuracion { get; set; }
        public bool IsExportarXML { get; set; }
        public bool IsMetadata { get; set; }

        /// <summary>
        /// Takes a snapshot of the source parameters. Later changes to parametrosCSReporter are not
        /// seen here. Logos, configuracion and IsExportarXML remain public and can still be
        /// overwritten.
        /// </summary>
        public ParametrosManagerCSReporterLocalBuilder(ParametrosManagerCSReporter parametrosCSReporter)
        {
            this.connection = parametrosCSReporter.getConnection();
            this.ComprobanteCFDI = parametrosCSReporter.getComprobanteCFDI();
            this.PathXML = parametrosCSReporter.getPathXML();
            this.Movimiento = parametrosCSReporter.getMovimiendo();
            this.IsTipoListado = parametrosCSReporter.getIsTipoListado();
            this.fechaProcesado = parametrosCSReporter.getFechaProcesado();
            this.configuracion = parametrosCSReporter.getConfiguracion();
            this.IsExportarXML = parametrosCSReporter.getIsExportarXMl();
            this.Empresas = parametrosCSReporter.GetEmpresas();
            this.Logos = parametrosCSReporter.GetLogos();
            this.Metadata = parametrosCSReporter.getCFDIMetaWSSat();
            this.IsMetadata = parametrosCSReporter.getIsMetadata();
        }

        public Configuracion getConfiguracion()
        {
            return configuracion;
        }

        public IDbConnection getConnection()
        {
            return connection;
        }

        public Comprobante getComprobanteCFDI()
        {
            return ComprobanteCFDI;
        }


        public SolsaRen.CFDIMeta getMetadata()
        {return Metadata; }

        public bool getIsMetadata()
        {
            return IsMetadata;
        }

        /// <summary>
        /// Lets a caller swap in a re-parsed comprobante without rebuilding the rest of the
        /// parameters.
        /// </summary>
        public void setComprobanteCFDI(Comprobante comprobante)
        {
            ComprobanteCFDI = comprobante; 
        }

        public string getPathXML()
        {
            return PathXML;
        }

        public string getMovimiento()
        {
            return Movimiento;
        }

        public string getIsTipoListado()
        {
            return IsTipoListado;
        }

        public DateTime getFechaProcesado()
        {
            return fechaProcesado;
        }
    }
}
