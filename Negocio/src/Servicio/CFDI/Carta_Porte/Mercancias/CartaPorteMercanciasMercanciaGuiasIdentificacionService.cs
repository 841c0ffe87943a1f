/*
 * Business-layer service that adds and deletes identification-guide records for goods, forwarding
 * each call to a single repository chosen at construction. Callers supply a connection and
 * configuration and may inject a repository; otherwise a default one is built on the validated
 * connection. Null values are refused before any data access. Deletes can target a UUID, a UUID
 * plus origin, a whole origin value, or everything the repository's deleteAll covers.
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
    public class CartaPorteMercanciasMercanciaGuiasIdentificacionService :
        ICartaPorteMercanciasMercanciaGuiasIdentificacionService
    {
        private ICartaPorteMercanciasMercanciaGuiasIdentificacionRepository _cartaPorteRepository;

        private readonly Configuracion _configuracion;
        private IDbConnection _connection;

        public CartaPorteMercanciasMercanciaGuiasIdentificacionService(IDbConnection connection,
           Configuracion configuracion,
           ICartaPorteMercanciasMercanciaGuiasIdentificacionRepository cartaPorteRepository = null)
        {
            _connection = connection;
            _configuracion = configuracion;
            // The fallback keeps the repository set, so later methods need no null check;
            // validarConexion is only called on this default path.
            _cartaPorteRepository = cartaPorteRepository ??
                new CartaPorteMercanciasMercanciaGuiasIdentificacionRepository(ConexionDbUtils.validarConexion(connection), configuracion);

        }

        public int add(MercanciaGuiasIdentificacion value)
        {
            if (value is null)
                throw new ArgumentNullException(nameof(value));
            int id = 0;

            _cartaPorteRepository.add(value);

            return id;
        }

        public async Task<int> addAsync(MercanciaGuiasIdentificacion value)
        {
            // Because the method is async, this exception is stored in the returned task rather
            // than thrown at the call itself, and only surfaces when the task is awaited.
            if (value is null)
                throw new ArgumentNullException(nameof(value));
            int id = 0;

            await _cartaPorteRepository.addAsync(value);

            return id;
        }

        public bool delete(string uuid, string procedencia)
        {
            return _cartaPorteRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        public bool delete(string uuid)
        {
            return _cartaPorteRepository.delete(uuid);
        }

        public bool deleteAll()
        {
            // No filter is passed, so the scope of the delete is whatever the repository's
            // deleteAll covers.
            return _cartaPorteRepository.deleteAll();
        }

        public bool deleteByProcedencia(string procedencia)
        {
            return _cartaPorteRepository.deleteWhereProcedencia(procedencia);

        }
    }
}
