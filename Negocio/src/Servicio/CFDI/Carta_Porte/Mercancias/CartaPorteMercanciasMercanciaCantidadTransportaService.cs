/*
 * Thin service over ICartaPorteMercanciasMercanciaCantidadTransportaRepository for
 * MercanciaCantidadTransporta rows. Each method checks its input where needed and forwards the
 * call. The service holds no state beyond its collaborators. The repository may be injected;
 * otherwise it is created from the validated connection and Configuracion.
 */
using AccesoDatos.src.Contratos.Carta_Porte.Mercancias;
using AccesoDatos.src.Repositorios.Carta_Porte.Mercancias;
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades.Carta_Porte.Mercancias.Mercancia;
using Common.src.Model.Carta_Porte;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Negocio.src.Contratos.Carta_Porte;
using Negocio.src.Contratos.CRUD.Find;
using System;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.CFDI.Carta_Porte.Mercancias
{
    public class CartaPorteMercanciasMercanciaCantidadTransportaService : ICartaPorteMercanciasMercanciaCantidadTransportaService
    {
        private ICartaPorteMercanciasMercanciaCantidadTransportaRepository _cartaPorteRepository;
        private readonly Configuracion _configuracion;
        private IDbConnection _connection;

        /// <summary>
        /// A repository passed in is used as is. A null one is replaced by a
        /// CartaPorteMercanciasMercanciaCantidadTransportaRepository built from
        /// validarConexion(connection).
        /// </summary>
        public CartaPorteMercanciasMercanciaCantidadTransportaService(IDbConnection connection, Configuracion configuracion, ICartaPorteMercanciasMercanciaCantidadTransportaRepository cartaPorteRepository=null)
        {
            _connection = connection;
            _configuracion = configuracion;
            _cartaPorteRepository = cartaPorteRepository ?? new CartaPorteMercanciasMercanciaCantidadTransportaRepository(ConexionDbUtils.validarConexion(connection), configuracion);
        }

        /// <summary>
        /// Filters on uuid and procedencia together; the one-argument delete below filters on uuid
        /// only.
        /// </summary>
        public bool delete(string uuid, string procedencia)
        {
            return _cartaPorteRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        public int add(MercanciaCantidadTransporta value)
        {
            // Null values are rejected before reaching the repository.
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            int id = 0;
            _cartaPorteRepository.add(value);
            return id;
        }

        public async Task<int> addAsync(MercanciaCantidadTransporta value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));

            int id = 0;
            // Awaiting the repository means an exception from the insert propagates to whoever
            // awaits this task.
            await _cartaPorteRepository.addAsync(value);
            return id;
        }

        public bool delete(string uuid)
        {
            return _cartaPorteRepository.delete(uuid);
        }

        /// <summary>
        /// Este metodo elimina todo de las tablas de carta porte
        /// </summary>
        public bool deleteAll()
        {
            
            // Delegates entirely to this repository and returns its bool unchanged.
            return _cartaPorteRepository.deleteAll();
        }

        /// <summary>
        /// Este metodo elimina todo de las tablas de carta porte, que cumplan con la procedencia ingresada
        /// </summary>
        public bool deleteByProcedencia(string procedencia)
        {
            // procedencia is passed through without any check, unlike the null guard in add.
            return _cartaPorteRepository.deleteWhereProcedencia(procedencia);
        }
    }
}
