/*
 * Loads the clients that match the search parameters through an IClienteService and returns them
 * in ProcedenciaModel.clientes. The async method wraps the same synchronous call.
 */
using Common.src.Model;
using Common.src.Model.Catalogos;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Negocio.src.Contratos.Catalogos;
using Negocio.src.Servicio.CatalogoService;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Reporteador.src.Impl.Utils
{
    public class ClienteFactory : IProcedenciaFactory
    {
        //Parametros : service

        private ParametrosBusquedaSQL _ParametrosBusquedaSQL;
        private IClienteService _clienteService;

        //operacinoes de modelo
        IEnumerable<ClienteModel> _listaClientes;


        public ClienteFactory(ParametrosBusquedaSQL parametrosBusquedaSQL,    
                    IDbConnection connection,  Configuracion configuracion, 
                    IClienteService clienteService = null )
        {
            this._ParametrosBusquedaSQL = parametrosBusquedaSQL;

            // An injected service wins; otherwise a ClienteService is built on the given
            // connection.
            _clienteService = clienteService ?? new ClienteService(connection,configuracion);
        }

        public System.Threading.Tasks.Task<ProcedenciaModel> getAllAsync()
        {
            // The query runs synchronously, and the returned task is already complete.
            return System.Threading.Tasks.Task.FromResult(getAll());
        }

        public ProcedenciaModel getAll()
        {
            ProcedenciaModel procedenciaModelData = new ProcedenciaModel();

            // The result is stored without a null check, so clientes gets whatever the service
            // returns, null included.
            _listaClientes = _clienteService.getAllWhere(_ParametrosBusquedaSQL, null);
            procedenciaModelData.clientes = _listaClientes;
            return procedenciaModelData;
        }

        public void Dispose()
        {
            if (_listaClientes != null)
            {
                _listaClientes.ToList().Clear();
                // The field is set to null so that the list can be collected after disposal.
                _listaClientes = null;
            }
            GC.WaitForPendingFinalizers(); GC.Collect(GC.MaxGeneration);
        }
    }
}
