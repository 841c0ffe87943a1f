/*
 * Business-layer service that stores and removes goods-detail records of the transport complement
 * by passing each call to one repository. The constructor fixes that repository once: either the
 * one injected or a default built on the given connection and configuration. Every later call goes
 * through it. Additions reject null before any data access. The delete methods differ only in
 * which filter the repository applies.
 */
using AccesoDatos.src.Contratos.Carta_Porte;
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
    public class CartaPorteMercanciasMercanciaDetalleService :
        ICartaPorteMercanciasMercanciaDetalleService
    {
        /// <summary>
        /// Assigned only in the constructor and read by every add and delete in this class; the
        /// null-coalescing fallback means it holds a repository once construction finishes.
        /// </summary>
        private ICartaPorteMercanciasMercanciaDetalleRepository _cartaPorteRepository;

        private readonly Configuracion _configuracion;
        private IDbConnection _connection;

        private ICartaPorteMercanciasService _cartaPorteMercanciasService;

        private ICartaPorteUbicacionesService _cartaPorteUbicacionesService;

        private ICartaPorteFiguraTransporteTiposFiguraService _cartaPorteFiguraTransporteTiposFiguraService;

        public CartaPorteMercanciasMercanciaDetalleService(IDbConnection connection,
           Configuracion configuracion,
           ICartaPorteMercanciasMercanciaDetalleRepository cartaPorteRepository = null)
        {
            _connection = connection;
            _configuracion = configuracion;
            // When no repository is supplied, the connection is first passed through
            // ConexionDbUtils.validarConexion and the default repository is built on its result;
            // an injected repository skips that call.
            _cartaPorteRepository = cartaPorteRepository ??
                new CartaPorteMercanciasMercanciaDetalleRepository(ConexionDbUtils.validarConexion(connection), configuracion);
        }

        public int add(MercanciaDetalleMercancia value)
        {
            // Null is rejected here so the repository never receives it and nothing is written.
            if (value is null)
                throw new ArgumentNullException(nameof(value));
            int id = 0;

            _cartaPorteRepository.add(value);

            return id;
        }

        public async Task<int> addAsync(MercanciaDetalleMercancia value)
        {
            if (value is null)
                throw new ArgumentNullException(nameof(value));
            int id = 0;

            await  _cartaPorteRepository.addAsync(value);

            return id;
        }

        public bool delete(string uuid, string procedencia)
        {
            // Narrows the delete to rows matching both the UUID and the origin value; the
            // one-argument overload below matches the UUID alone.
            return _cartaPorteRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        public bool delete(string uuid)
        {
            return _cartaPorteRepository.delete(uuid);
        }

        public bool deleteAll()
        {
            return _cartaPorteRepository.deleteAll();
        }

        public bool deleteByProcedencia(string procedencia)
        {
            // Removes rows by origin value regardless of UUID, and returns whatever the repository
            // reports.
            return  _cartaPorteRepository.deleteWhereProcedencia(procedencia);

        }
    }
}
