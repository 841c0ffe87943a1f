/*
 * Handles CartaPorteMercancias records, adding them through a repository and deleting them through
 * both that repository and a Mercancia-level service. Either collaborator can be injected;
 * otherwise each is created from the same connection, passed through
 * ConexionDbUtils.validarConexion, and the same configuration. Bulk deletes call the Mercancia
 * service first and the repository second. Adds and uuid-based deletes use the repository alone.
 */
using AccesoDatos.src.Contratos.Carta_Porte.Mercancias;
using AccesoDatos.src.Repositorios.Carta_Porte.Mercancias;
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades.Carta_Porte.Mercancias;
using Common.src.Model.Carta_Porte;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Negocio.src.Contratos;
using Negocio.src.Contratos.Carta_Porte;
using Negocio.src.Servicio.CFDI.Carta_Porte.Mercancias;
using System;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.CFDI.Carta_Porte.Mercancias
{
    public class CartaPorteMercanciasService : ICartaPorteMercanciasService
    {
        private ICartaPorteMercanciasRepository _cartaPortaMercanciasRepository;
        private readonly Configuracion _configuracion;
        private System.Data.IDbConnection _connection;
        /// <summary>
        /// Reached only from deleteAll and deleteByProcedencia; add, addAsync and both delete
        /// overloads never call it.
        /// </summary>
        private ICartaPorteMercanciasMercanciaService _cartaPorteMercanciasMercanciaService;

        public CartaPorteMercanciasService(IDbConnection connection,
                                            Configuracion configuracion,
                                            ICartaPorteMercanciasRepository cartaPorteMercanciasRepository = null,
                                            ICartaPorteMercanciasMercanciaService cartaPorteMercanciasMercanciaService = null)
        {
            _connection = connection;
            _configuracion = configuracion;
            _cartaPortaMercanciasRepository = cartaPorteMercanciasRepository ?? new CartaPorteMercanciasRepository(ConexionDbUtils.validarConexion(connection), configuracion);
            // Built over the same connection as the default repository, so both default
            // collaborators share it.
            _cartaPorteMercanciasMercanciaService = cartaPorteMercanciasMercanciaService ?? new CartaPorteMercanciasMercanciaService(ConexionDbUtils.validarConexion(connection), configuracion);
        }

        public int add(CartaPorteMercancias value)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            // Left at 0 because the repository result is discarded; add and addAsync always report
            // 0 when they do not throw.
            int recibo = default;
            _cartaPortaMercanciasRepository.add(value);
            return recibo;
        }

        public async Task<int> addAsync(CartaPorteMercancias value)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            int recibo = default;

            await _cartaPortaMercanciasRepository.addAsync(value);

            return recibo;
        }

        public bool delete(string uuid, string procedencia)
        {
            return _cartaPortaMercanciasRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        public bool delete(string uuid)
        {
            return _cartaPortaMercanciasRepository.delete(uuid);
        }

        public bool deleteAll()
        {
            bool resultado = default;

            // This value is overwritten on the next line, so only the repository's deleteAll
            // decides the return. For example, false here and true below gives true.
            resultado = _cartaPorteMercanciasMercanciaService.deleteAll();
            resultado = _cartaPortaMercanciasRepository.deleteAll();

            return resultado;
        }

        public bool deleteByProcedencia(string procedencia)
        {
            bool resultado = default;

            // As in deleteAll, the Mercancia service's bool is replaced, and the method returns
            // only what deleteWhereProcedencia reports.
            resultado = _cartaPorteMercanciasMercanciaService.deleteByProcedencia(procedencia);
            resultado = _cartaPortaMercanciasRepository.deleteWhereProcedencia(procedencia);

            return resultado;
        }
    }
}
