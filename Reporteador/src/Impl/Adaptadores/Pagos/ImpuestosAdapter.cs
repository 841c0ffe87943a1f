/*
 * Builds the tax summary of a payment: the withholding and transfer tax rows that belong to one
 * payment id and UUID. The constructor loads every row of both tax kinds, without source
 * filtering, into two cached lists. Each extraer call passes those lists to the matching service,
 * which selects rows by UUID, payment id and source type. The result is a fresh model stamped with
 * the source and UUID even when nothing matches, and Dispose drops both cached lists.
 */
using Common.src.Entidades.Pago;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Model.Pago;
using Negocio.src.Contratos.Pagos;
using Negocio.Servicio.PagoService;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Reporteador.src.Impl.Adaptadores.Pagos
{
    public class ImpuestosAdapter : IDisposable
    {
        private readonly IPagoImpuestoTrasladadoService _impuestosTrasladosService;
        private readonly IPagoImpuestoRetenidoService _impuestosRetenidosService;
        private readonly Configuracion configuracion;
        private IEnumerable<PagoImpuestoModel> _impuestos; 
        /// <summary>
        /// Source type string set once in the constructor; it is both stamped on results and used
        /// as a lookup filter.
        /// </summary>
        private string _tipoProcedencia;

        private IEnumerable<PagoImpuestoRetenidoModel> _listaImpuestoRetenidos;
        private IEnumerable<PagoImpuestoTrasladadoModel> _listaImpuestoTraslados;

        /// <summary>
        /// Constructor para inicializar los parametros del adapatador
        /// </summary>
        public ImpuestosAdapter(IDbConnection connection, Configuracion configuracion, TipoProcedencia tipoProcedencia,
                                IPagoImpuestoRetenidoService impuestoRetenidoService = null,
                                IPagoImpuestoTrasladadoService impuestoTrasladadoService = null)
        {
            _tipoProcedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(tipoProcedencia);
           
            _impuestosRetenidosService = impuestoRetenidoService ?? new PagoImpuestoRetenidoService(connection, configuracion);
            _impuestosTrasladosService = impuestoTrasladadoService ?? new PagoImpuestoTrasladadoService(connection, configuracion);
            this.configuracion = configuracion;

            //Cargando con los datos de impuesto retenido y traslado con su IdGuid
            _listaImpuestoTraslados = _impuestosTrasladosService.getAll();
            _listaImpuestoRetenidos = _impuestosRetenidosService.getAll();
        }
        

        /// <summary>
        /// Método para extraer información relacionada con los pagos y usar el idPagos y UUID
        /// </summary>
        public PagoImpuestoModel extraer(string idPagos, string uuid)
        {
            //Se crea el objeto para almacenar los impuestos encontrados
            PagoImpuestoModel nuevoPagos = new PagoImpuestoModel();
            // Stamped before the lookups, so even a model with no tax rows carries the source and
            // UUID of the request.
            nuevoPagos.Procedencia = _tipoProcedencia;
            nuevoPagos.UUID = uuid;

            try
            {

                //Lista para impuestos retenidos
                List<PagoImpuestoRetenidoModel> listaFormasPagos = _impuestosRetenidosService.getListWhereUUIDAndIdConceptoAndTipoProcedencia(_listaImpuestoRetenidos,uuid ,idPagos , _tipoProcedencia);
                // The service list is assigned directly, not copied. A null result leaves
                // PagoImpuestosRetenidos at the new model's starting value.
                if (listaFormasPagos != null)
                {
                    nuevoPagos.PagoImpuestosRetenidos = listaFormasPagos;
                
                } 
                //Lista para  impuesto traslados
                List<PagoImpuestoTrasladadoModel> listadispensancion = _impuestosTrasladosService.getListWhereUUIDAndIdConceptoAndTipoProcedencia(_listaImpuestoTraslados,uuid ,idPagos , _tipoProcedencia);
                if (listadispensancion != null)
                {
                    nuevoPagos.PagoImpuestosTrasladados = listadispensancion;
                }

            }
            catch (Exception)
            {
                // Rethrows with the original stack trace; unlike the related-documents adapter,
                // there is no retry here.
                throw;
            }
            //Retornar los datos obtenidos.
            return nuevoPagos;
           
        }
        public void Dispose()
        {
            // Each list is checked on its own, and both are nulled, so a second Dispose call finds
            // nothing to do.
            if (_listaImpuestoTraslados != null)
            {
                _listaImpuestoTraslados.ToList().Clear();
                _listaImpuestoTraslados = null;
            }
            if (_listaImpuestoRetenidos != null)
            {
                _listaImpuestoRetenidos.ToList().Clear();
                _listaImpuestoRetenidos = null;
            }

        }

    }
}
