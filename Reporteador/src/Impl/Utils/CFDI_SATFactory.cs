/*
 * Fetches SAT CFDI records through a CFDI SAT service and maps them into a ProcedenciaModel of
 * comprobantes. The constructor keeps the search parameters and the version, and uses an injected
 * service or builds one from the connection and configuration. getAll writes the source and
 * version onto the parameters, runs the query, may order by Fecha, and maps the results.
 * getAllAsync wraps getAll, and Dispose drops the cached lists and forces a garbage collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Negocio.src.Contratos;
using AccesoDatos.src.Repositorios;
using Negocio.src.Servicio;
using Negocio.src.Mappers;
using System.Data;
using AccesoDatos.src.Contratos;
using Reporteador.src.Impl.Mapping;

namespace Reporteador.src.Impl.Utils
{
    public class CFDI_SATFactory : IProcedenciaFactory , IDisposable
    {
        private readonly ParametrosBusquedaSQL _ParametrosBusquedaSQL;
        private ICFDISATService _SATCFDIService;
        private TipoVersion TipoVersion;
        /**
       * connection es la conexion SQL
       **/

        public CFDI_SATFactory(ParametrosBusquedaSQL parametrosBusquedaSQL, IDbConnection connection, TipoVersion TipoVersion, Configuracion configuracion, ICFDISATService satService = null)
        {
            
            _ParametrosBusquedaSQL = parametrosBusquedaSQL;
            this.TipoVersion = TipoVersion;
            
            // Passing a service lets callers supply their own implementation, in which case
            // connection and configuracion are not used here.
            this._SATCFDIService = satService != null 
                ? satService 
                : new CFDISATService(connection , configuracion);
        }

        public System.Threading.Tasks.Task<ProcedenciaModel> getAllAsync()
        {
            // The query runs on the calling thread, so the task returned here is already
            // completed.
            return System.Threading.Tasks.Task.FromResult(getAll());
        }

        public ProcedenciaModel getAll()
        {
            ProcedenciaModel procedenciaModel = new ProcedenciaModel();
            // The shared search parameters are mutated here: after getAll the caller's
            // ParametrosBusquedaSQL carries TipoProcedencia LISTADO_SAT and this factory's version, so the
            // same object must not be reused for another version concurrently.
            _ParametrosBusquedaSQL.TipoProcedencia = TipoProcedencia.LISTADO_SAT;
            _ParametrosBusquedaSQL.Version = ParseTipoVersion.parseSatTipoVersionToDescripcion(TipoVersion);
            _ParametrosBusquedaSQL.TipoVersion = TipoVersion;
            // A null result skips ordering and mapping, so the returned model keeps whatever
            // comprobantes value ProcedenciaModel starts with.
            _listadoCFDI = _SATCFDIService.findAllWhereFull(_ParametrosBusquedaSQL , _ParametrosBusquedaSQL.IsOrdernarASC_DESC);

            if (_listadoCFDI != null)
            {
                //Valida si los datos deben de ordenarse con los parámetros de Ordenado Ascendente o Descendente
                if (!_ParametrosBusquedaSQL.IsOrdernar)
                    _listadoCFDI = _listadoCFDI.OrderBy(s => s.Fecha);

                // Kept in a field as well so that Dispose can release it along with _listadoCFDI.
                _comprobantes = _listadoCFDI.MapingIEnumerableSatModelToComprobanteModel();
                procedenciaModel.comprobantes = _comprobantes;
            }
            
            return procedenciaModel;
        }

        private IEnumerable<ComprobanteModel> _comprobantes = null;
        private IEnumerable<CFDISatModel> _listadoCFDI = null;

        public void Dispose()
        {
            if (_listadoCFDI != null)
            {
                _listadoCFDI.ToList().Clear();
                _listadoCFDI = null;
            }

            if (_comprobantes != null)
            {
                _comprobantes.ToList().Clear();
                _comprobantes = null;
            }


            // Waits for pending finalizers to run, then forces a full collection up to generation
            // 2.
            GC.WaitForPendingFinalizers();
            GC.Collect(2);
        }
    }
}
