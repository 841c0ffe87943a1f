/*
 * Business-layer service for goods records of the transport complement that also coordinates four
 * child services: pedimentos, quantities transported, identification guides and details. The
 * constructor fills each collaborator from its argument or builds a default on the same connection
 * and configuration. Unless replaced, all of them therefore share one connection. Single-record
 * adds and UUID deletes touch only the goods repository. The bulk deletes go through the children
 * first and the goods repository last.
 */
using AccesoDatos.src.Contratos.Carta_Porte;
using AccesoDatos.src.Contratos.Carta_Porte.Mercancias;
using AccesoDatos.src.Repositorios.Carta_Porte.Mercancias;
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades.Carta_Porte.Mercancias.Mercancia;
using Common.src.Model.Carta_Porte;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Negocio.src.Contratos;
using Negocio.src.Contratos.Carta_Porte;
using System;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.CFDI.Carta_Porte.Mercancias
{
    public class CartaPorteMercanciasMercanciaService :
        ICartaPorteMercanciasMercanciaService
    {
        /// <summary>
        /// Used both for single-record operations and for the final step of each bulk delete.
        /// </summary>
        private ICartaPorteMercanciasMercanciaRepository _cartaPortaMercanciaRepository;

        private readonly Configuracion _configuracion;
        private IDbConnection _connection;

        private ICartaPorteMercanciasMercanciaPedimentosService _cartaPorteMercanciaPedimentosService;

        private ICartaPorteMercanciasMercanciaDetalleService _cartaPorteMercanciaDetalleService;

        private ICartaPorteMercanciasMercanciaGuiasIdentificacionService _cartaPorteMercanciaGuiasIdentificacionService;

        private ICartaPorteMercanciasMercanciaCantidadTransportaService _cartaPorteMercanciaCantidadTransportaService;

        public CartaPorteMercanciasMercanciaService(IDbConnection connection,
           Configuracion configuracion,
           ICartaPorteMercanciasMercanciaRepository cartaPorteMercanciasRepository = null,
           ICartaPorteMercanciasMercanciaPedimentosService cartaPorteMercanciaPedimentosService = null,
           ICartaPorteMercanciasMercanciaCantidadTransportaService cartaPorteMercanciaCantidadTransportaService = null,
           ICartaPorteMercanciasMercanciaGuiasIdentificacionService cartaPorteMercanciaGuiasIdentificacionService = null,
           ICartaPorteMercanciasMercanciaDetalleService cartaPorteMercanciaDetalleService = null)
        {
            // Every optional argument defaults to null; supplying any one replaces only that
            // collaborator, and each omitted one is created below with validarConexion applied
            // again to the same connection.
            _connection = connection;
            _configuracion = configuracion;
            _cartaPortaMercanciaRepository = cartaPorteMercanciasRepository ??
                new CartaPorteMercanciasMercanciaRepository(ConexionDbUtils.validarConexion(connection), configuracion);

            // A default child service builds its own default repository inside its constructor, on
            // this same connection.
            _cartaPorteMercanciaPedimentosService = cartaPorteMercanciaPedimentosService ??
                new CartaPorteMercanciasMercanciaPedimentosService(ConexionDbUtils.validarConexion(connection), configuracion);

            _cartaPorteMercanciaCantidadTransportaService = cartaPorteMercanciaCantidadTransportaService ??
                new CartaPorteMercanciasMercanciaCantidadTransportaService(ConexionDbUtils.validarConexion(connection), configuracion);

            _cartaPorteMercanciaGuiasIdentificacionService = cartaPorteMercanciaGuiasIdentificacionService ??
                new CartaPorteMercanciasMercanciaGuiasIdentificacionService(ConexionDbUtils.validarConexion(connection), configuracion);

            _cartaPorteMercanciaDetalleService = cartaPorteMercanciaDetalleService ??
                new CartaPorteMercanciasMercanciaDetalleService(ConexionDbUtils.validarConexion(connection), configuracion);

        }

        public int add(CartaPorteMercanciasMercancia value)
        {
            // Only the goods repository is called; none of the child services take part in adding.
            if (value is null)
                throw new ArgumentNullException(nameof(value));
            int id = 0;

            _cartaPortaMercanciaRepository.add(value);

            return id;
        }

        public async Task<int> addAsync(CartaPorteMercanciasMercancia value)
        {
            if (value is null)
                throw new ArgumentNullException(nameof(value));
            int id = 0;

            // As in add, the child services are not consulted, so only the goods repository
            // receives the value.
            await _cartaPortaMercanciaRepository.addAsync(value);

            return id;
        }

        public bool delete(string uuid, string procedencia)
        {
            return _cartaPortaMercanciaRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        public bool delete(string uuid)
        {
            // Deletes by UUID alone through the goods repository; the child services are not
            // called, unlike in the bulk deletes below.
            return _cartaPortaMercanciaRepository.delete(uuid);
        }

        /// <summary>
        /// Children are cleared first and the goods table last, so no child rows are left pointing
        /// at deleted goods. Each step's result overwrites the previous one, so the return reflects only the
        /// final goods delete. A false from an earlier step is lost, and an exception stops the
        /// sequence with earlier steps already applied.
        /// </summary>
        public bool deleteAll()
        {
            bool resultado = false;
            resultado = _cartaPorteMercanciaPedimentosService.deleteAll();
            resultado = _cartaPorteMercanciaGuiasIdentificacionService.deleteAll();
            resultado = _cartaPorteMercanciaDetalleService.deleteAll();
            resultado = _cartaPorteMercanciaCantidadTransportaService.deleteAll();
            resultado = _cartaPortaMercanciaRepository.deleteAll();
            return resultado;
        }

        public bool deleteByProcedencia(string procedencia)
        {
            // Same overwrite rule as deleteAll: the returned value comes only from the final goods
            // delete, and the children's results are discarded. The child order differs from
            // deleteAll, with quantities second here, but the goods table is still cleared last,
            // after its children.
            bool resultado = false;
            resultado = _cartaPorteMercanciaPedimentosService.deleteByProcedencia(procedencia);
            resultado = _cartaPorteMercanciaCantidadTransportaService.deleteByProcedencia(procedencia);
            resultado = _cartaPorteMercanciaDetalleService.deleteByProcedencia(procedencia);
            resultado = _cartaPorteMercanciaGuiasIdentificacionService.deleteByProcedencia(procedencia);
            resultado = _cartaPortaMercanciaRepository.deleteWhereProcedencia(procedencia);
            return resultado;
        }

    }
}
