/*
 * Wraps each client model in a ParametrosClientes and sets the list on a new
 * ParametrosReporteBuilder, with one entry per client in input order.
 */
using System.Collections.Generic;
using Reporteador.src.Mapping;
using System.Collections;
using Reporteador.src.Parametros;
using Common.src.Model.Catalogos;


namespace Reporteador.src.Impl.Mapping.MappingCatalogos.Cliente
{
    public class MappingReporteCliente : IMappingReporte
    {
        IEnumerable<ClienteModel> _clientes;

        /// <summary>
        /// Keeps the caller's sequence by reference and enumerates it again on each get call.
        /// </summary>
        public MappingReporteCliente(IEnumerable<ClienteModel> clientes)
        {
            _clientes = clientes;
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// The clients sequence must not be null, because foreach would throw. An empty sequence
        /// gives a builder with an empty ParametrosClientes list.
        /// </summary>
        public ParametrosReporteBuilder get()
        {
           ParametrosReporteBuilder parametrosReporteBuilder = new ParametrosReporteBuilder();


           List<ParametrosClientes> lParametrosClientes = new List<ParametrosClientes>();
            foreach (ClienteModel cliente in _clientes)
            {
                ParametrosClientes parametrosClientes = new ParametrosClientes();
                parametrosClientes.Cliente = cliente;
                lParametrosClientes.Add(parametrosClientes);
                
            }
            parametrosReporteBuilder.ParametrosClientes = lParametrosClientes;
            return parametrosReporteBuilder;
        }
    }
}
