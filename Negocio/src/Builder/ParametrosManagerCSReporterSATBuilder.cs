/*
 * Holds a snapshot of the settings for one CFDI report or SAT operation: the constructor reads
 * each value from a ParametrosManagerCSReporter through its getters, and the rest of the class
 * hands them back through get methods. Some values can still be replaced afterwards through
 * setters, public fields or public properties, so a reader may see a value that differs from the
 * one taken at construction. ValidacionesAPICFDI is not filled by the constructor and stays null
 * until assigned. Nothing here checks the values, so nulls from the source are stored as they are.
 */
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Negocio.src.Models;
using System;
using System.Collections.Generic;

namespace Negocio.src.Builder
{
    /// <summary>
    /// Copies every value out of a ParametrosManagerCSReporter once, at construction, so later
    /// changes to that source object are not seen here.
    /// </summary>
    public class ParametrosManagerCSReporterSATBuilder
    {
        //propiedades
        public ParametrosValidaciones ValidacionesAPICFDI { get; set; }
        /// <summary>
        /// The database connection taken from the source; getConnection returns this same
        /// reference.
        /// </summary>
        private System.Data.IDbConnection connection;
        private CFDI.src.Comprobante ComprobanteCFDI;
        private API.CFDI.src.Retenciones.Retencion Retencion;
        private SolsaRen.CFDIMeta CFDIMetaWSSAT;
        private string PathXML;
        private String Movimiento;
        private string Motivo;
        private string UUIDRelacion;
        /// <summary>
        /// The default is only the starting value; the constructor always overwrites it with the
        /// source's TipoOrigen.
        /// </summary>
        private TipoOrigen TipoOrigen = default(TipoOrigen);
        /// <summary>
        /// Public fields rather than properties; setCancelable and setEstatusCancelacion write the
        /// same storage, so either route changes what the getters return.
        /// </summary>
        public string Cancelable, EstatusCancelacion;
        private String IsTipoListado;
        private DateTime fechaProcesado;
        private string UUIDConsulta;
        /// <summary>
        /// Public field filled from getTipoOrigenInformacion and returned by getTipoInformacion, so
        /// direct assignment changes that getter's result.
        /// </summary>
        public TipoDatoInformacion TipoOrigenInformacion;
        public Configuracion Configuracion { get; set; }
        /// <summary>
        /// This getter-only property always stays LISTADO_TODOS; the value read from the source goes
        /// into the private field tipoProcedencia, which getTipoProcedencia returns.
        /// </summary>
        public TipoProcedencia TipoProcedencia { get; } = TipoProcedencia.LISTADO_TODOS;


        private TipoProcedencia tipoProcedencia;
        /// <summary>
        /// Uses the TipoDescargaWS enum from Common.Enum, not Common.src.Enum; only
        /// getTipoDescargaWS exposes it and there is no setter.
        /// </summary>
        private Common.Enum.TipoDescargaWS tipoDescargaWS;
        public string Status { get; set; }
        public bool IsExportarXML { get; set; }
        public TipoVerificarEstatus TipoVerificarEstatus { get; set; }
        public string Empresa { get; set; }
        public IEnumerable<Common.src.Model.Catalogos.LogoModel> Logos { get; set; }


        /// <summary>
        /// The connection is held by reference only; this class never opens, closes or disposes it.
        /// </summary>
        public ParametrosManagerCSReporterSATBuilder(ParametrosManagerCSReporter parametrosCSReporter)
        {
            this.connection = parametrosCSReporter.getConnection();
            this.ComprobanteCFDI = parametrosCSReporter.getComprobanteCFDI();
            this.Retencion = parametrosCSReporter.getRetencion();
            this.CFDIMetaWSSAT = parametrosCSReporter.getCFDIMetaWSSat();
            this.PathXML = parametrosCSReporter.getPathXML();
            // The source getter is named getMovimiendo while this class exposes getMovimiento;
            // both carry the same value until setMovimiento is called.
            this.Movimiento = parametrosCSReporter.getMovimiendo();
            this.Motivo = parametrosCSReporter.getMotivo();
            this.UUIDRelacion = parametrosCSReporter.getUUIDRelacion();
            // Cancelable and EstatusCancelacion are public fields, so they can be changed directly
            // as well as through their setters.
            this.Cancelable = parametrosCSReporter.getCancelable();
            this.EstatusCancelacion = parametrosCSReporter.getEstatusCancelacion();
            this.IsTipoListado = parametrosCSReporter.getIsTipoListado();
            this.fechaProcesado = parametrosCSReporter.getFechaProcesado();
            this.TipoOrigen = parametrosCSReporter.getTipoOrigen();
            this.UUIDConsulta = parametrosCSReporter.getUUIDConsulta();
            this.TipoOrigenInformacion = parametrosCSReporter.getTipoOrigenInformacion();
            this.Configuracion = parametrosCSReporter.getConfiguracion();
            this.tipoProcedencia = parametrosCSReporter.getTipoProcedencia();
            this.tipoDescargaWS = parametrosCSReporter.getTipoDescargaWS();
            // IsExportarXML, Status, TipoVerificarEstatus, Empresa and Logos are public settable
            // properties, so any code holding this object may overwrite them later.
            this.IsExportarXML = parametrosCSReporter.getIsExportarXMl();
            this.Status = parametrosCSReporter.getStatus();
            this.TipoVerificarEstatus = parametrosCSReporter.getTipoVerificarEstatus();
            // Empresa receives the company RFC from getRFCEmpresa, not a company name.
            this.Empresa = parametrosCSReporter.getRFCEmpresa();
            // Logos keeps whatever sequence GetLogos returns, including null.
            this.Logos = parametrosCSReporter.GetLogos();
        }

        //setters and getters

        public TipoVerificarEstatus getTipoVerificarEstatus()
        {
            // Returns the public property, which has a setter, so the result is the latest
            // assignment rather than necessarily the value read from the source.
            return TipoVerificarEstatus;
        }

        /// <summary>
        /// Returns the private field set once in the constructor; nothing else in the class writes
        /// it.
        /// </summary>
        public Common.Enum.TipoDescargaWS getTipoDescargaWS()
        {
            return this.tipoDescargaWS;
        }

        public String getUUIDConsulta()
        {
            return this.UUIDConsulta;
        }
        public System.Data.IDbConnection getConnection()
        {
            return this.connection;
        }

        public CFDI.src.Comprobante getComprobanteCFDI()
        {
            return this.ComprobanteCFDI;
        }

        public API.CFDI.src.Retenciones.Retencion getRetencion()
        {
            return Retencion;
        }

        public SolsaRen.CFDIMeta getCFDIMetaWSSat()
        {
            return CFDIMetaWSSAT;
        }

        public String getPathXML()
        {
            return PathXML;
        }

        /// <summary>
        /// Only Movimiento, Motivo, Cancelable, EstatusCancelacion and UUIDRelacion have setters;
        /// the other values are fixed at construction.
        /// </summary>
        public void setMovimiento(string movimiento)
        {
            // Overwrites the value taken from the source; getMovimiento returns the new text
            // afterwards, and null is accepted.
            this.Movimiento = movimiento;
        }
        public String getMovimiento()
        {
            return Movimiento;
        }

        public void setMotivo(string motivo)
        {
            Motivo = motivo;
        }
        public string getMotivo()
        {
            return Motivo;
        }

        public void setCancelable(string cancelable)
        {
            Cancelable = cancelable;
        }
        public string getCancelable()
        {
            return Cancelable;
        }

        public void setEstatusCancelacion(string estatus)
        {
            EstatusCancelacion = estatus;
        }
        public string getEstatusCancelacion()
        {
            return EstatusCancelacion;
        }

        /// <summary>
        /// Like the other setters, stores the argument as given, null included.
        /// </summary>
        public void setUUIDRelacion(string uuidRelacion)
        {
            UUIDRelacion = uuidRelacion;
        }

        public string getUUIDRelacion()
        {
            return UUIDRelacion;
        }

        public string getIsTipoListado()
        {
            return IsTipoListado;
        }

        public DateTime getFechaProcesado()
        {
            return fechaProcesado;
        }

        /// <summary>
        /// Returns the private field read from the source, which may differ from the public
        /// TipoProcedencia property.
        /// </summary>
        public TipoProcedencia getTipoProcedencia()
        {
            return tipoProcedencia;
        }

        /// <summary>
        /// The method name differs from the field it reads: it returns TipoOrigenInformacion, which
        /// is public and may have been reassigned since construction.
        /// </summary>
        public TipoDatoInformacion getTipoInformacion()
        {
            return this.TipoOrigenInformacion;
        }

        /// <summary>
        /// Returns the value set in the constructor; the field is private and has no setter, so it
        /// stays fixed for the life of the object.
        /// </summary>
        public TipoOrigen getTipoOrigen()
        {
            return this.TipoOrigen;
        }
    }
}
