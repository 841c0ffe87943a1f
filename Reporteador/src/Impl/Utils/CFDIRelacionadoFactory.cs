/*
 * Loads CFDIs that carry related documents and returns them as ComprobanteModel items in a
 * ProcedenciaModel. getAll first marks the shared search parameters as CFDIRelacionado with
 * IsCFDIRelacionado set to 1, then queries the all-CFDI service and sorts the rows by Fecha in
 * ascending order. The rows are then mapped to comprobantes. The marks stay on the parameters
 * object after the call, so any other code holding it sees them.
 */
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Catalogos;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Negocio.src.Contratos;
using Negocio.src.Contratos.Listados;
using Negocio.src.Mappers;
using Negocio.src.Servicio;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Reporteador.src.Impl.Utils
{
    public class CFDIRelacionadoFactory : IProcedenciaFactory
    {
        //Parametros : service
        private IComprobanteService _comprobanteService;
        private readonly ParametrosBusquedaSQL _ParametrosBusquedaSQL;
        private ICFDITodosService _todosCFDIService;

        //operacinoes de modelo
        IEnumerable<ComprobanteModel> _listaCFDI = null;
        IEnumerable<CFDITodosModel> _listadoCFDI = null;
        IEnumerable<ComprobanteModel> _comprobantes = null;


        public CFDIRelacionadoFactory( ParametrosBusquedaSQL parametrosBusquedaSQL,
            Configuracion configuracion, IDbConnection connection,
            ICFDITodosService todosCFDIServicee = null)
        {
            this._ParametrosBusquedaSQL = parametrosBusquedaSQL;
            // An injected service wins; otherwise a CFDITodosService is built on the given
            // connection.
            _todosCFDIService = todosCFDIServicee ?? new CFDITodosService(connection, configuracion);
        }



        public System.Threading.Tasks.Task<ProcedenciaModel> getAllAsync()
        {
            return System.Threading.Tasks.Task.FromResult(getAll());
        }

        public ProcedenciaModel getAll()
        {
            ProcedenciaModel procedenciaModelData = new ProcedenciaModel();
            // This writes into the caller's parameters object; the change persists after getAll
            // returns.
            _ParametrosBusquedaSQL.TipoProcedencia = TipoProcedencia.CFDIRelacionado;
            _ParametrosBusquedaSQL.IsCFDIRelacionado = 1;


            _listadoCFDI = _todosCFDIService.findAllWhereFull(_ParametrosBusquedaSQL, null);
            if (_listadoCFDI != null)
            {
                // The ascending sort by Fecha is deferred and runs when the mapped sequence is
                // enumerated.
                _listadoCFDI = _listadoCFDI.OrderBy(s=>s.Fecha);
                // If the service returns null, comprobantes stays unset in the returned model.
                _comprobantes = _listadoCFDI.MapingIEnumerableSatModelToComprobanteModel();
                procedenciaModelData.comprobantes = _comprobantes;
            }

            return procedenciaModelData;
        }


        public void Dispose()
        {
            // Only _listaCFDI is released here, and getAll never assigns it.
            if (_listaCFDI != null)
            {
                _listaCFDI.ToList().Clear();
                _listaCFDI = null;
            }

            GC.WaitForPendingFinalizers(); GC.Collect(GC.MaxGeneration);
        }
    }

}
