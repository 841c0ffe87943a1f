/*
 * Loads one withholding certificate into the database by reading its parts from a
 * ParametrosManagerCSReporterSATBuilder and handing them to LoadRetenciones, which does the
 * writing. load, loadRetencion and loadAsync each build a new LoadRetenciones over the stored
 * connection and the builder's Configuracion, derive a cancellation date, then pass the retention,
 * its SAT metadata status and PAC RFC, movement, XML path, reason, related UUID and cancellation
 * flags in a single call. load takes the date from fechaCancelacion, while loadAsync and
 * loadRetencion take it from cancelacion.fecha.
 */
using API.CFDI.src.Retenciones;
using Negocio.src.Agregados.Retenciones.Retencion;
using Negocio.src.Builder;
using Negocio.src.Impl.CFDI.EmisorAdapter;
using Negocio.src.Impl.CFDI.ReceptorAdapter;
using Negocio.src.Impl.CFDI.TimbreFiscalAdapter;
using Negocio.src.Impl.Manager.LoadManager;
using Negocio.src.Mapping.Retencion;
using System;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Agregados.Manager.LoadManager
{
    public class LoadRetencionManager : ILoadManager
    {
        /// <summary>
        /// Connection and builder are kept for the life of the manager; every load call reads the
        /// builder's getters afresh, so the builder must be filled before any load method runs.
        /// </summary>
        private IDbConnection _connection;

        private ParametrosManagerCSReporterSATBuilder _parametrosCSReporter;

        public LoadRetencionManager(IDbConnection connection, ParametrosManagerCSReporterSATBuilder parametrosCSReporter )
        {
            _parametrosCSReporter = parametrosCSReporter;
            _connection = connection;
        }

        public void load()
        {
            Applications.CFDI.src.Agregados.Retenciones.LoadRetenciones loadRetencion = new Applications.CFDI.src.Agregados.Retenciones.LoadRetenciones(_connection,_parametrosCSReporter.Configuracion);
           
            DateTime fechaCancelacion;

            // "No Disponible" marks a missing date and becomes 01/01/0001, which is
            // DateTime.MinValue and reads the same whether the culture puts day or month first.
            if (_parametrosCSReporter.getCFDIMetaWSSat()?.fechaCancelacion == "No Disponible")
            {
                fechaCancelacion = Convert.ToDateTime("01/01/0001");
            }else
            {
                // Any other text is parsed with the current culture; if getCFDIMetaWSSat() returns
                // null, the null-conditional yields null and Convert.ToDateTime returns
                // DateTime.MinValue, the same as the "No Disponible" case.
                fechaCancelacion = Convert.ToDateTime(_parametrosCSReporter.getCFDIMetaWSSat()?.fechaCancelacion);
            }

            // When the metadata is null, status and the PAC RFC arrive as null, because ?.
            // short-circuits the whole member chain including .rfc.
            loadRetencion.loadRetencionFiscal(_parametrosCSReporter.getRetencion()
                , Common.src.Enum.TipoProcedencia.Retenciones
                , fechaCancelacion
                , _parametrosCSReporter.getCFDIMetaWSSat()?.status
                , _parametrosCSReporter.getMovimiento()
                , _parametrosCSReporter.getCFDIMetaWSSat()?.PACCertificador.rfc
                , _parametrosCSReporter.getPathXML()
                , _parametrosCSReporter.getMotivo()
                , _parametrosCSReporter.getUUIDRelacion()
                , _parametrosCSReporter.getCancelable()
                , _parametrosCSReporter.getEstatusCancelacion());
        }
        public async Task loadAsync()
        {
            Applications.CFDI.src.Agregados.Retenciones.LoadRetenciones loadRetencion = new Applications.CFDI.src.Agregados.Retenciones.LoadRetenciones(_connection,_parametrosCSReporter.Configuracion);
            // Convert.ToDateTime(null) gives DateTime.MinValue, so missing metadata or a missing
            // cancelacion object yields 01/01/0001 rather than an exception.
            DateTime fechaCancelacion = Convert.ToDateTime(_parametrosCSReporter?.getCFDIMetaWSSat()?.cancelacion?.fecha);
            // The awaited call runs the section loaders one after another; its bool result is
            // discarded.
            await loadRetencion.loadRetencionFiscalAsync(_parametrosCSReporter.getRetencion()
                , Common.src.Enum.TipoProcedencia.Retenciones
                , fechaCancelacion
                , _parametrosCSReporter.getCFDIMetaWSSat()?.status
                , _parametrosCSReporter.getMovimiento()
                , _parametrosCSReporter.getCFDIMetaWSSat()?.PACCertificador.rfc
                , _parametrosCSReporter.getPathXML()
                , _parametrosCSReporter.getMotivo()
                , _parametrosCSReporter.getUUIDRelacion()
                , _parametrosCSReporter.getCancelable()
                , _parametrosCSReporter.getEstatusCancelacion());
        }

        public void loadRetencion()
        {
            Applications.CFDI.src.Agregados.Retenciones.LoadRetenciones loadRetencion = new Applications.CFDI.src.Agregados.Retenciones.LoadRetenciones(_connection,_parametrosCSReporter.Configuracion);
            // Same date derivation as loadAsync, but the load goes through the blocking
            // loadRetencionFiscal.
            DateTime fechaCancelacion = Convert.ToDateTime(_parametrosCSReporter?.getCFDIMetaWSSat()?.cancelacion?.fecha);

            loadRetencion.loadRetencionFiscal(_parametrosCSReporter.getRetencion()
                , Common.src.Enum.TipoProcedencia.Retenciones
                , fechaCancelacion
                , _parametrosCSReporter.getCFDIMetaWSSat()?.status
                , _parametrosCSReporter.getMovimiento()
                , _parametrosCSReporter.getCFDIMetaWSSat()?.PACCertificador.rfc
                , _parametrosCSReporter.getPathXML()
                , _parametrosCSReporter.getMotivo()
                , _parametrosCSReporter.getUUIDRelacion()
                , _parametrosCSReporter.getCancelable()
                , _parametrosCSReporter.getEstatusCancelacion());
        }
        /// <summary>
        /// Withholding certificates have no local load.
        /// </summary>
        public Task loadLocalAsync()
        {
            // The method is not async, so the exception is thrown at the call itself rather than
            // stored in a returned Task.
            throw new NotSupportedException();
        }
    }
}
