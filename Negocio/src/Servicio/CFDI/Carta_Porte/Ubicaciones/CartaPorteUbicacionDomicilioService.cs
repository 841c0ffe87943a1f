/*
 * Thin service over ICartaPorteUbicacionDomicilioRepository for CartaPorteUbicacionDomicilio rows.
 * Every method forwards to that one repository, after a null check in the add methods.
 * CartaPorteUbicacionesService builds or receives this service and calls its bulk deletes before
 * clearing the ubicaciones.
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
    public class CartaPorteUbicacionDomicilioService : ICartaPorteUbicacionDomicilioService
    {
        private ICartaPorteUbicacionDomicilioRepository _cartaPortaUbicacionesDomicilioRepository;
        private readonly Configuracion _configuracion;
        private IDbConnection _connection;
        

        /// <summary>
        /// The parameter is named for ubicaciones but takes the domicilio repository. When it is
        /// null, a CartaPorteUbicacionDomicilioRepository is built from validarConexion(connection)
        /// and configuracion.
        /// </summary>
        public CartaPorteUbicacionDomicilioService(IDbConnection connection, Configuracion configuracion, ICartaPorteUbicacionDomicilioRepository cartaPorteUbicacionesRepository=null)
        {
            _connection = connection;
            _configuracion = configuracion;
            _cartaPortaUbicacionesDomicilioRepository = cartaPorteUbicacionesRepository ?? new CartaPorteUbicacionDomicilioRepository(ConexionDbUtils.validarConexion(connection), configuracion);
        }

        /// <summary>
        /// Matches on both uuid and procedencia; delete(string) matches on uuid alone.
        /// </summary>
        public bool delete(string uuid, string procedencia)
        {
            return _cartaPortaUbicacionesDomicilioRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        public int add(CartaPorteUbicacionDomicilio value)
        {
            // Null is rejected here, so the repository's add is never called with null.
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            int id = 0;
            _cartaPortaUbicacionesDomicilioRepository.add(value);
            return id;
        }

        public async Task<int> addAsync(CartaPorteUbicacionDomicilio value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));

            int id = 0;
            // The await lets a failure in the repository insert surface to the caller of addAsync.
            await _cartaPortaUbicacionesDomicilioRepository.addAsync(value);
            return id;
        }

        public bool delete(string uuid)
        {
            return _cartaPortaUbicacionesDomicilioRepository.delete(uuid);
        }

        /// <summary>
        /// Este metodo elimina todo de las tablas de carta porte
        /// </summary>
        public bool deleteAll()
        {
            // Clears only the domicilio repository. CartaPorteUbicacionesService runs this before
            // its own deleteAll.
            return _cartaPortaUbicacionesDomicilioRepository.deleteAll();
        }

        /// <summary>
        /// Este metodo elimina todo de las tablas de carta porte, que cumplan con la procedencia ingresada
        /// </summary>
        public bool deleteByProcedencia(string procedencia)
        {
            // Forwards procedencia unchanged and returns the repository's bool.
            return _cartaPortaUbicacionesDomicilioRepository.deleteWhereProcedencia(procedencia);
        }
    }
}
