/*
 * Loads blacklisted taxpayer records that match the search parameters and returns them in a
 * ProcedenciaModel, sorted by RFC in descending order. The service can be injected; otherwise one
 * is built from the connection and configuration. The async method runs the same synchronous
 * query.
 */
using Common.src.Model;
using Common.src.Model.BlackList;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Negocio.src.Contratos;
using Negocio.src.Contratos.BlackList;
using Negocio.src.Mappers;
using Negocio.src.Servicio;
using Negocio.src.Servicio.BlackList;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Reporteador.src.Impl.Utils
{
    public class BlackListFactory : IProcedenciaFactory
    {
        //Parametros : service
        private readonly ParametrosBusquedaSQL _ParametrosBusquedaSQL;
        private IBlackContribuyenteService _listaNegraService;

        //operacinoes de modelo
        IEnumerable<BlackContribuyentesModel> _listaCFDI;


        public BlackListFactory(ParametrosBusquedaSQL parametrosBusquedaSQL,
           IDbConnection connection, Configuracion configuracion, IBlackContribuyenteService listaNegraService = null)
        {
            this._ParametrosBusquedaSQL = parametrosBusquedaSQL;     
            // An injected service wins; without one, a BlackContribuyenteService is created on the
            // given connection.
            _listaNegraService = listaNegraService ?? new BlackContribuyenteService(connection, configuracion);
        }


        public void Dispose()
        {
            if (_listaCFDI != null)
            {
                _listaCFDI.ToList().Clear();
                _listaCFDI = null;
            }

            GC.WaitForPendingFinalizers(); GC.Collect(GC.MaxGeneration);
        }

        public System.Threading.Tasks.Task<ProcedenciaModel> getAllAsync()
        {
            // The query runs synchronously on the calling thread, and the returned task is already
            // complete.
            return System.Threading.Tasks.Task.FromResult(getAll());
        }

        public ProcedenciaModel getAll()
        {
            ProcedenciaModel procedenciaModelData = new ProcedenciaModel();
            // The result is kept in a field so that Dispose can drop it.
            _listaCFDI = _listaNegraService.getAllWhere(_ParametrosBusquedaSQL);

            if(_listaCFDI != null)
            {
                // OrderByDescending is deferred, so the sort runs each time ListaNegra is
                // enumerated. A null result leaves ListaNegra unset.
                _listaCFDI = _listaCFDI.OrderByDescending(s => s.RFC);
                procedenciaModelData.ListaNegra = _listaCFDI;
            }

            return procedenciaModelData;
        }
    }
}
