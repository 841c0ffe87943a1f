/*
 * Stores a withholding certificate and its complements by fanning the parsed document out to one
 * loader per section, all created over a single database connection and configuration.
 * loadRetencionFiscal and loadRetencionFiscalAsync take the certificate's UUID from its fiscal
 * stamp, generate a fresh GUID per call, then run the emitter, receiver and stamp loaders,
 * followed by period, totals and whichever optional complements are present. Every step sits in
 * one try block, so the first exception escaping a loader skips all later steps and is only
 * logged; both methods return true regardless. loaddRetencion is separate: it turns SAT metadata
 * into a Retencion entity without touching the database.
 */
using Negocio.src.Applications.CFDI.src.Agregados.Retenciones.Retencion;
using Negocio.src.Agregados.Retenciones.Retencion;
using Common.src.Entidades;
using Common.src.Model.Configuraciones;
using Negocio.src.Impl.CFDI.EmisorAdapter;
using Negocio.src.Impl.CFDI.ReceptorAdapter;
using Negocio.src.Impl.CFDI.TimbreFiscalAdapter;
using API.CFDI.src.Retenciones;
using System;
using System.Data;
using System.Threading.Tasks;
using Common.Loggin;
using SolsaRen;

namespace Negocio.src.Applications.CFDI.src.Agregados.Retenciones
{
    public class LoadRetenciones
    {
        /// <summary>
        /// Set at the start of each loadRetencionFiscal call to the stamp's UUID in upper case and
        /// passed to the section loaders as the certificate key; it keeps the last call's value
        /// between calls.
        /// </summary>
        private string UUID;

        private LoadRetencion _loadRetencion;

        private LoadEmisor _loadEmisor;

        private LoadPeriodo _loadPeriodo;

        private LoadDividendos _loadDividendos;

        private LoadIntereses _loadIntereses;

        private LoadPremios _loadPremios;

        private LoadEnajenacion _loadEnajenacion;

        private LoadArrendamientoEnFideicomiso _loadArrendamientoEnFideicomiso;

        private LoadTotalesRetencion _loadTotalesRetencion;

        private LoadOperacionesConDerivados _loadOperacionesConDerivados;

        private LoadReceptor _loadReceptor;

        private LoadTimbreFiscal _loadTimbreFiscal;

        private LoadInteresesHipotecarios _loadInteresesHipotecarios;

        private LoadServiciosPlataformasTecnologicas _loadServiciosPlataformasTecnologicas;

        /// <summary>
        /// A null connection fails here with a plain Exception before any loader exists; otherwise
        /// all loaders share this same connection and configuration.
        /// </summary>
        public LoadRetenciones(IDbConnection connection,Configuracion configuracion)
        {
            if (connection == null) throw new Exception("Conexión a la DB no establecida.");
            _loadRetencion = new LoadRetencion(connection, configuracion);
            _loadEmisor = new LoadEmisor(connection, configuracion);
            
            _loadReceptor = new LoadReceptor(connection, configuracion);
            _loadTimbreFiscal = new LoadTimbreFiscal(connection, configuracion);

            _loadPeriodo = new LoadPeriodo(connection, configuracion);
            _loadTotalesRetencion = new LoadTotalesRetencion(connection, configuracion);
            
            _loadDividendos = new LoadDividendos(connection, configuracion);
            _loadIntereses = new LoadIntereses(connection, configuracion);
            _loadPremios = new LoadPremios(connection, configuracion);

            _loadEnajenacion = new LoadEnajenacion(connection, configuracion);

            _loadArrendamientoEnFideicomiso = new LoadArrendamientoEnFideicomiso(connection, configuracion);
            _loadOperacionesConDerivados = new LoadOperacionesConDerivados(connection, configuracion);
            _loadServiciosPlataformasTecnologicas = new LoadServiciosPlataformasTecnologicas(connection, configuracion);
            _loadInteresesHipotecarios = new LoadInteresesHipotecarios(connection, configuracion);
        }


        /// <summary>
        /// Builds a Retencion entity from SAT metadata alone; the metadata folio becomes the
        /// entity's UUID and the PAC's RFC its certifier.
        /// </summary>
        public Common.src.Entidades.Retencion loaddRetencion(CFDIMeta cfdiMeta)
        {
            var retencion = new Common.src.Entidades.Retencion();

            try
            {
                // Both dates are trimmed and then parsed by Convert.ToDateTime with the current
                // culture; a null date, emitter, receiver or PAC object throws inside the try.
                string FechaEmision = string.Format("{0:yyyy-MM-dd 00:00:00}", cfdiMeta.fechaEmision.Trim().ToString());
                string FechaCertificacion = string.Format("{0:yyyy-MM-dd 00:00:00}", cfdiMeta.fechaCertificacion.Trim().ToString());

                retencion.RFC_Emisor = cfdiMeta.emisor.rfc;
                retencion.RazonSocialEmisor = cfdiMeta.emisor.razonSocial;
                retencion.RFC_Receptor = cfdiMeta.receptor.rfc;
                retencion.RazonSocialReceptor = cfdiMeta.receptor.razonSocial;
                retencion.FechaCertificacion = Convert.ToDateTime(FechaCertificacion);
                retencion.FechaEmision = Convert.ToDateTime(FechaEmision);
                retencion.PacCertificador = cfdiMeta.PACCertificador.rfc;
                retencion.Total = cfdiMeta.total;
                retencion.Tipo = cfdiMeta.tipo;
                retencion.Estatus = cfdiMeta.status;
                retencion.URL = cfdiMeta.url;
                retencion.UUID = cfdiMeta.folio;
            }
            catch (Exception e)
            {
                // Fields set before the error stay filled and the rest keep their defaults; the
                // entity is still returned, so callers get a partial object rather than null.
                LoggerService.LogError("Error en mapear los retenciones | " + e.Message);
            }
            return retencion;
        }


        /// <summary>
        /// Blocking path: writes emitter, receiver, stamp, period and totals, then each optional
        /// complement whose getter returns non-null.
        /// </summary>
        public bool loadRetencionFiscal(
            API.CFDI.src.Retenciones.Retencion retencion
            , Common.src.Enum.TipoProcedencia TipoProcedencia
            , DateTime fechaCancelacion, string status = null
            , string movimiento = null
            , string pacCertificador = null
            , string pathFullXML = null, string motivo = null, string uuidRelacion = null, string cancelable = null, string estatusCancelacion = null)
        {

            bool isCFDI = true;

            // With a null retencion, stamp or UUID object, UUID becomes null and is still passed
            // to the loaders below.
            UUID = retencion?.getTimbreFiscal()?.getUUID()?.getUUIDMayusculas();

            try
            { 
                //Complemento comprobante
                Guid guidComprobante = Guid.NewGuid();
               // The new GUID links the emitter, receiver and stamp rows of this call; in this
               // path the period, totals and complement loaders receive only UUID.
               _loadEmisor.load(retencion?.getEmisor(), TipoProcedencia, UUID,guidComprobante.ToString());
                _loadReceptor.load(retencion?.getReceptor(), TipoProcedencia, UUID, guidComprobante.ToString());
                _loadTimbreFiscal.load(retencion?.getTimbreFiscal(), TipoProcedencia, guidComprobante.ToString());


                //complementos agregados
                _loadPeriodo.load(retencion?.getPeriodo(), TipoProcedencia, UUID);
                _loadTotalesRetencion.load(retencion?.getTotales(), TipoProcedencia, UUID);
                // From here retencion is dereferenced directly, so a null certificate, which
                // passed through the ?. calls above as nulls, throws at this check and lands in
                // the catch.
                if(retencion.getDividendos() != null)
                {
                    _loadDividendos.load(retencion.getDividendos(), TipoProcedencia, UUID);
                }
                if(retencion.getIntereses()!= null)
                {
                    _loadIntereses.load(retencion.getIntereses(), TipoProcedencia, UUID);
                }

                // Complements are independent: any combination may be present, and each absent one
                // is skipped.
                if (retencion.getPremios() != null)
                {
                    _loadPremios.load(retencion.getPremios(), TipoProcedencia, UUID);
                }

                if (retencion.getEnajenaciondeAcciones() != null)
                {
                    _loadEnajenacion.load(retencion.getEnajenaciondeAcciones(), TipoProcedencia, UUID);
                }

                if (retencion.getArrendamientoEnFideicomiso() != null)
                {
                    _loadArrendamientoEnFideicomiso.load(retencion.getArrendamientoEnFideicomiso(), TipoProcedencia, UUID);
                }

                if (retencion.getOperacionesConDerivados() != null)
                {
                    _loadOperacionesConDerivados.load(retencion.getOperacionesConDerivados(), TipoProcedencia, UUID);
                }

                if (retencion.getServiciosPlataformasTecnologicas() != null)
                {
                    _loadServiciosPlataformasTecnologicas.load(retencion.getServiciosPlataformasTecnologicas(), TipoProcedencia, UUID);
                }

                if (retencion.getInteresesHipotecarios() != null)
                {
                    _loadInteresesHipotecarios.load(retencion.getInteresesHipotecarios(), TipoProcedencia, UUID);
                }
            }
            catch (Exception e)
            {
                // One catch covers every step, so an exception escaping one loader stops all
                // loaders after it.
                LoggerService.LogError("Error en cargar los datos del método load Retenciones | " + e.Message);
            }


            // Stays true on every path, including after a logged failure, so the result does not
            // signal success.
            return isCFDI;
        }

       
        /// <summary>
        /// Awaited counterpart that also writes the retention row first and passes the GUID to
        /// every loader, complements included.
        /// </summary>
        public async Task<bool> loadRetencionFiscalAsync(
            API.CFDI.src.Retenciones.Retencion retencion
            , Common.src.Enum.TipoProcedencia TipoProcedencia
            , DateTime fechaCancelacion, string status = null
            , string movimiento = null
            , string pacCertificador = null
            , string pathFullXML = null, string motivo = null, string uuidRelacion = null, string cancelable = null, string estatusCancelacion = null)
        {
            bool isCFDI = true;
            // This line sits outside the try and calls getTimbreFiscal() on retencion directly, so
            // a null retencion faults the returned Task instead of being logged.
            UUID = retencion.getTimbreFiscal()?.getUUID()?.getUUIDMayusculas();

            try
            {
                Guid guidComprobante = Guid.NewGuid();
                // The retention row goes first; LoadRetencion.loadAsync catches and logs its own
                // errors, so the section loaders still run even if that row was not saved.
                await _loadRetencion.loadAsync(retencion,TipoProcedencia,guidComprobante.ToString());

                await _loadEmisor.loadAsync(retencion.getEmisor(), TipoProcedencia, UUID, guidComprobante.ToString());
                await _loadReceptor.loadAsync(retencion.getReceptor(), TipoProcedencia, UUID, guidComprobante.ToString());
                await _loadTimbreFiscal.loadAsync(retencion.getTimbreFiscal(), TipoProcedencia, guidComprobante.ToString());


                //complementos agregados
                await _loadPeriodo.loadAsync(retencion?.getPeriodo(), TipoProcedencia, UUID, guidComprobante.ToString());
                await _loadTotalesRetencion.loadAsync(retencion?.getTotales(), TipoProcedencia, UUID, guidComprobante.ToString());
                // Each await completes before the next loader starts, so the loaders never run
                // concurrently on the shared connection.
                if (retencion.getDividendos() != null)
                {
                    await _loadDividendos.loadAsync(retencion.getDividendos(), TipoProcedencia, UUID, guidComprobante.ToString());
                }
                if (retencion.getIntereses() != null)
                {
                    await _loadIntereses.loadAsync(retencion.getIntereses(), TipoProcedencia, UUID, guidComprobante.ToString());
                }

                if (retencion.getPremios() != null)
                {
                    await _loadPremios.loadAsync(retencion.getPremios(), TipoProcedencia, UUID, guidComprobante.ToString());
                }

                if (retencion.getEnajenaciondeAcciones() != null)
                {
                    await _loadEnajenacion.loadAsync(retencion.getEnajenaciondeAcciones(), TipoProcedencia, UUID, guidComprobante.ToString());
                }

                if (retencion.getArrendamientoEnFideicomiso() != null)
                {
                    await _loadArrendamientoEnFideicomiso.loadAsync(retencion.getArrendamientoEnFideicomiso(), TipoProcedencia, UUID, guidComprobante.ToString());
                }

                if (retencion.getOperacionesConDerivados() != null)
                {
                    await _loadOperacionesConDerivados.loadAsync(retencion.getOperacionesConDerivados(), TipoProcedencia, UUID, guidComprobante.ToString());
                }

                if (retencion.getServiciosPlataformasTecnologicas() != null)
                {
                    await _loadServiciosPlataformasTecnologicas.loadAsync(retencion.getServiciosPlataformasTecnologicas(), TipoProcedencia, UUID, guidComprobante.ToString());
                }

                if (retencion.getInteresesHipotecarios() != null)
                {
                    await _loadInteresesHipotecarios.loadAsync(retencion.getInteresesHipotecarios(), TipoProcedencia, UUID, guidComprobante.ToString());
                }
            }
            catch (Exception e)
            {
                // As in the blocking path, the first exception escaping a loader ends the sequence
                // and is only logged.
                LoggerService.LogError("Error en cargar los datos del método load Retenciones | " + e.Message);
            }

            return isCFDI;
        }
    }

    
}
