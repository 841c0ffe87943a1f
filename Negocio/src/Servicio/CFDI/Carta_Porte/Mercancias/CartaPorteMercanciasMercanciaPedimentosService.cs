/*
 * Business-layer service for customs-document (pedimento) records of goods, with add and
 * bulk-delete operations forwarded to one repository. The repository is injected, or when absent
 * it is built in the constructor on the validated connection and configuration. Unlike the detail
 * and guide services, it offers no delete by UUID. Removal is either by origin value or through
 * the repository's deleteAll.
 */
using AccesoDatos.src.Contratos.Carta_Porte.Mercancias;
using AccesoDatos.src.Repositorios.Carta_Porte.Mercancias;
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades.Carta_Porte;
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
    public class CartaPorteMercanciasMercanciaPedimentosService :
        ICartaPorteMercanciasMercanciaPedimentosService
    {
        /// <summary>
        /// The only collaborator the methods use; assigned once in the constructor.
        /// </summary>
        private ICartaPorteMercanciasMercanciaPedimentosRepository _cartaPortaMercanciaPedimentosRepository;

        private readonly Configuracion _configuracion;
        private IDbConnection _connection;

        private ICartaPorteMercanciasMercanciaService _cartaPorteMercanciasMercanciaService;

        public CartaPorteMercanciasMercanciaPedimentosService(IDbConnection connection,
           Configuracion configuracion,
           ICartaPorteMercanciasMercanciaPedimentosRepository cartaPorteMercanciasRepository = null)
        {
            _connection = connection;
            _configuracion = configuracion;
            _cartaPortaMercanciaPedimentosRepository = cartaPorteMercanciasRepository ??
                new CartaPorteMercanciasMercanciaPedimentosRepository(ConexionDbUtils.validarConexion(connection), configuracion);
        }

        public int add(MercanciaPedimentos value)
        {
            if (value is null)
                throw new ArgumentNullException(nameof(value));
            int id = 0;

            _cartaPortaMercanciaPedimentosRepository.add(value);

            return id;
        }

        public async Task<int> addAsync(MercanciaPedimentos value)
        {
            if (value is null)
                throw new ArgumentNullException(nameof(value));
            int id = 0;

            await _cartaPortaMercanciaPedimentosRepository.addAsync(value);

            return id;
        }

        public bool deleteAll()
        {
            // The initial false is replaced by the repository's result before returning, so the
            // caller never sees it; an exception from the repository propagates instead.
            bool resultado = false;
            resultado = _cartaPortaMercanciaPedimentosRepository.deleteAll();
            return resultado;
        }

        public bool deleteByProcedencia(string procedencia)
        {
            // The parent goods service calls this first when clearing an origin, so these rows are
            // removed before the goods rows they belong to.
            bool resultado = false;
            resultado = _cartaPortaMercanciaPedimentosRepository.deleteWhereProcedencia(procedencia);
            return resultado;
        }
    }
}
