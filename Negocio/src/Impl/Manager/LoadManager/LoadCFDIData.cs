/*
 * Loads one CFDI taken from SAT listings through LoadCFDI, tagged as TipoProcedencia.LISTADO_SAT.
 * load and loadAsync read the same values from the parameter builder: the comprobante, movement,
 * XML path, motive, related UUID and cancellation fields. The SAT metadata supplies the
 * cancellation date, status and certifier RFC. Local loading is not offered.
 */
using Common.src.Enum;
using Common.Loggin;
using Common.src.Model;
using Common.src.Model.Catalogos;
using Common.src.Model.Configuraciones;
using Negocio.src.Builder;
using System;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Impl.Manager.LoadManager
{
    public class LoadCFDIData: ILoadManager
    {
        IDbConnection _connection;
        /// <summary>
        /// Source of every value passed to LoadCFDI; its Configuracion also goes to the LoadCFDI
        /// constructor.
        /// </summary>
        ParametrosManagerCSReporterSATBuilder _parametrosCSReporter;


        public LoadCFDIData(IDbConnection connection, ParametrosManagerCSReporterSATBuilder parametrosCSReporter)
        {
                _parametrosCSReporter = parametrosCSReporter;
                _connection = connection;

        }

        public void load()
        {
            LoadCFDI loadCFDI = new LoadCFDI(_connection, _parametrosCSReporter.Configuracion);

            DateTime fechaCancelacion;

            // When the metadata object is missing the comparison is false, so the else branch
            // passes null, which Convert.ToDateTime turns into DateTime.MinValue; text that cannot
            // be parsed as a date throws FormatException.
            if (_parametrosCSReporter.getCFDIMetaWSSat()?.fechaCancelacion == "No Disponible")
            {
                fechaCancelacion = Convert.ToDateTime("01/01/0001"); 
            }
            else
            {
                fechaCancelacion = Convert.ToDateTime(_parametrosCSReporter.getCFDIMetaWSSat()?.fechaCancelacion);
            }
            
            // Status comes from the metadata when both the metadata and its status are present,
            // and otherwise from the builder's own Status, so no metadata gives Status. The
            // certifier RFC is null when the metadata is missing.
            loadCFDI.loadComprobanteFiscal(_parametrosCSReporter.getComprobanteCFDI(),
            TipoProcedencia.LISTADO_SAT,
                fechaCancelacion,
                _parametrosCSReporter.getCFDIMetaWSSat()?.status ?? _parametrosCSReporter.Status,
                _parametrosCSReporter.getMovimiento(),
                _parametrosCSReporter.getCFDIMetaWSSat()?.PACCertificador.rfc,
                _parametrosCSReporter.getPathXML(),
                _parametrosCSReporter.getMotivo(),
                _parametrosCSReporter.getUUIDRelacion(),
                _parametrosCSReporter.getCancelable(),
                _parametrosCSReporter.getEstatusCancelacion()               
                );
        }

        public async Task loadAsync()
        {
            LoadCFDI loadCFDI = new LoadCFDI(_connection, _parametrosCSReporter.Configuracion);

            // Reads fechaCancelacion as load() does; "No Disponible" and a missing value give
            // DateTime.MinValue.
            DateTime fechaCancelacion = _parametrosCSReporter?.getCFDIMetaWSSat()?.fechaCancelacion == "No Disponible"
                ? DateTime.MinValue
                : Convert.ToDateTime(_parametrosCSReporter?.getCFDIMetaWSSat()?.fechaCancelacion);

            // Takes the same arguments in the same order as load(); LoadCFDI matches them by
            // position.
            await loadCFDI.loadComprobanteFiscalAsync(_parametrosCSReporter.getComprobanteCFDI(),
                TipoProcedencia.LISTADO_SAT,
                fechaCancelacion,
                _parametrosCSReporter.getCFDIMetaWSSat()?.status ?? _parametrosCSReporter.Status,
                _parametrosCSReporter.getMovimiento(),
                _parametrosCSReporter.getCFDIMetaWSSat()?.PACCertificador.rfc,
                _parametrosCSReporter.getPathXML(),
                _parametrosCSReporter.getMotivo(),
                _parametrosCSReporter.getUUIDRelacion(),
                _parametrosCSReporter.getCancelable(),
                _parametrosCSReporter.getEstatusCancelacion()
                );
        }
        /// <summary>
        /// Always throws NotSupportedException, so callers must not request a local load from this
        /// loader.
        /// </summary>
        public Task loadLocalAsync()
        {
            throw new NotSupportedException("La carga local no está disponible para comprobantes del SAT");
        }
    }
}
