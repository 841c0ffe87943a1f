/*
 * Manages ubicacion rows through ICartaPorteUbicacionesRepository and, for bulk deletes, also
 * clears the related domicilio rows through ICartaPorteUbicacionDomicilioService. Single-row add
 * and delete calls touch only the ubicaciones repository. deleteAll and deleteByProcedencia call
 * the domicilio service first and then the ubicaciones repository. CartaPorteService calls these
 * bulk deletes as the first step of its own.
 */
using AccesoDatos.src.Contratos.Carta_Porte.Ubicaciones;
using AccesoDatos.src.Repositorios.Carta_Porte.Ubicaciones;
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades.Carta_Porte.Ubicaciones;
using Common.src.Model.Carta_Porte;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Negocio.src.Contratos.Carta_Porte;
using Negocio.src.Contratos.CRUD.Find;
using System;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.CFDI.Carta_Porte.Ubicaciones
{
    public class CartaPorteUbicacionesService : ICartaPorteUbicacionesService
    {
        private ICartaPorteUbicacionesRepository _cartaPortaUbicacionesRepository;
        private readonly Configuracion _configuracion;
        private IDbConnection _connection;
        private ICartaPorteUbicacionDomicilioService _cartaPorteUbicacionDomicilioService;

        /// <summary>
        /// A null repository becomes a CartaPorteUbicacionRepository and a null domicilio service
        /// becomes a CartaPorteUbicacionDomicilioService; each is built with its own
        /// validarConexion(connection) call.
        /// </summary>
        public CartaPorteUbicacionesService(IDbConnection connection, Configuracion configuracion, ICartaPorteUbicacionesRepository cartaPorteUbicacionesRepository=null, ICartaPorteUbicacionDomicilioService cartaPorteUbicacionDomicilioService=null)
        {
            _connection = connection;
            _configuracion = configuracion;
            _cartaPortaUbicacionesRepository = cartaPorteUbicacionesRepository ?? new CartaPorteUbicacionRepository(ConexionDbUtils.validarConexion(connection), configuracion);
            _cartaPorteUbicacionDomicilioService = cartaPorteUbicacionDomicilioService ?? new CartaPorteUbicacionDomicilioService(ConexionDbUtils.validarConexion(connection), configuracion);
        }

        public bool delete(string uuid, string procedencia)
        {
            // Only ubicacion rows matching both uuid and procedencia are targeted; the domicilio
            // service is not called here.
            return _cartaPortaUbicacionesRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        public int add(CartaPorteUbicacion value)
        {
            // Null is rejected before the repository is reached.
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            int id = 0;
            _cartaPortaUbicacionesRepository.add(value);
            return id;
        }

        public async Task<int> addAsync(CartaPorteUbicacion value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));

            int id = 0;
            // Awaited, so repository exceptions propagate to the awaiting caller.
            await _cartaPortaUbicacionesRepository.addAsync(value);
            return id;
        }

        public bool delete(string uuid)
        {
            // Deletes by uuid from the ubicaciones repository only; any domicilio rows are left to
            // that service's own calls.
            return _cartaPortaUbicacionesRepository.delete(uuid);
        }

        /// <summary>
        /// Este metodo elimina todo de las tablas de carta porte
        /// </summary>
        public bool deleteAll()
        {
            // Domicilios are deleted before ubicaciones. Their result is stored in result but not
            // returned, so the caller sees only the ubicaciones repository's bool.
            bool result = false;
            result = _cartaPorteUbicacionDomicilioService.deleteAll();
            return _cartaPortaUbicacionesRepository.deleteAll();
        }

        /// <summary>
        /// Este metodo elimina todo de las tablas de carta porte, que cumplan con la procedencia ingresada
        /// </summary>
        public bool deleteByProcedencia(string procedencia)
        {
            bool result = false;
            // Same order as deleteAll, filtered by procedencia. The assignment on the return line
            // replaces the domicilio result, so only deleteWhereProcedencia's bool comes back.
            result = _cartaPorteUbicacionDomicilioService.deleteByProcedencia(procedencia);
            return result = _cartaPortaUbicacionesRepository.deleteWhereProcedencia(procedencia);
        }
    }
}
