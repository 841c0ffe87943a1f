/*
 * Manages the carta porte data. Single-record calls (add, delete, get, update) go straight to
 * ICartaPorteRepository, and reads and updates pass through CartaPorteExtension to convert between
 * CartaPorte entities and CartaPorteModel. The bulk deletes first call the ubicaciones, figura
 * transporte and mercancias services and then the main repository, so one call reaches every
 * related table. Any collaborator can be injected; any left null is built from the same connection
 * and Configuracion.
 */
using AccesoDatos.src.Contratos.Carta_Porte;
using AccesoDatos.src.Repositorios.Carta_Porte;
using Common.src.Contractos.CRUD;
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades.Carta_Porte;
using Common.src.Entidades.Carta_Porte.Mercancias;
using Common.src.Entidades.Carta_Porte.Ubicaciones;
using Common.src.Model.Carta_Porte;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Negocio.src.Contratos.Carta_Porte;
using Negocio.src.Contratos.CRUD.Find;
using Negocio.src.Mapping.CFDIApi.Carta_Porte;
using Negocio.src.Servicio.CFDI.Carta_Porte.FiguraTransporte;
using Negocio.src.Servicio.CFDI.Carta_Porte.Mercancias;
using Negocio.src.Servicio.CFDI.Carta_Porte.Ubicaciones;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.CFDI.Carta_Porte
{
    public class CartaPorteService : ICartaPorteService
    {
        private ICartaPorteRepository _cartaPorteRepository;
        private readonly Configuracion _configuracion;
        private IDbConnection _connection;
        private ICartaPorteMercanciasService _cartaPorteMercanciasService;
        private ICartaPorteUbicacionesService _cartaPorteUbicacionesService;
        private ICartaPorteFiguraTransporteTiposFiguraService _cartaPorteFiguraTransporteTiposFiguraService;

        /// <summary>
        /// Each dependency left null is replaced by a concrete implementation built from
        /// ConexionDbUtils.validarConexion(connection), called once per defaulted dependency. A
        /// defaulted CartaPorteUbicacionesService also builds its own domicilio service. Passing
        /// test doubles skips all of these constructions.
        /// </summary>
        public CartaPorteService(IDbConnection connection, Configuracion configuracion, ICartaPorteRepository cartaPorteRepository=null, ICartaPorteMercanciasService cartaPorteMercanciasService=null, ICartaPorteUbicacionesService cartaPorteUbicacionesService=null, ICartaPorteFiguraTransporteTiposFiguraService cartaPorteFiguraTransporteTiposFiguraService=null)
        {
            _connection = connection;
            _configuracion = configuracion;
            _cartaPorteRepository = cartaPorteRepository ?? new CartaPorteRepository(ConexionDbUtils.validarConexion(connection), configuracion);
            _cartaPorteMercanciasService = cartaPorteMercanciasService ?? new CartaPorteMercanciasService(ConexionDbUtils.validarConexion(connection), configuracion);
            _cartaPorteUbicacionesService = cartaPorteUbicacionesService ?? new CartaPorteUbicacionesService(ConexionDbUtils.validarConexion(connection), configuracion);
            _cartaPorteFiguraTransporteTiposFiguraService = cartaPorteFiguraTransporteTiposFiguraService ?? new CartaPorteFiguraTransporteTiposFiguraService(ConexionDbUtils.validarConexion(connection), configuracion);
        }

        /// <summary>
        /// Filters on both uuid and procedencia, while delete(string) below filters on uuid alone;
        /// the bool is whatever the repository reports.
        /// </summary>
        public bool delete(string uuid, string procedencia)
        {
            return _cartaPorteRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        public int add(CartaPorte value)
        {
            // Null is rejected here, so the repository never receives a null entity from this
            // method.
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            int id = 0;
            id = _cartaPorteRepository.add(value);
            return id;
        }

        public async Task<int> addAsync(CartaPorte value)
        {
            // Same null guard as add. The await means an exception thrown by the repository's
            // addAsync reaches the caller of this task.
            if (value == null)
                throw new ArgumentNullException(nameof(value));

            int id = 0;
            id = await _cartaPorteRepository.addAsync(value);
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
            // The calls run from the dependent services to the main table: ubicaciones (which also
            // clears its domicilios), figura transporte, mercancias, and then carta porte. Each
            // call overwrites result, so the returned bool is the outcome of
            // _cartaPorteRepository.deleteAll alone.
            bool result = false;
            result = _cartaPorteUbicacionesService.deleteAll();
            result = _cartaPorteFiguraTransporteTiposFiguraService.deleteAll();
            result = _cartaPorteMercanciasService.deleteAll();
            result = _cartaPorteRepository.deleteAll();
            return result;
        }



        /// <summary>
        /// Este metodo elimina todo de las tablas de carta porte, que cumplan con la procedencia ingresada
        /// </summary>
        public bool deleteByProcedencia(string procedencia)
        {
            // Same order and the same overwriting of result as deleteAll, but each service applies
            // its own delete by procedencia. The returned bool reflects only
            // deleteWhereProcedencia on the main table.
            bool result = false;
            result = _cartaPorteUbicacionesService.deleteByProcedencia(procedencia);
            result = _cartaPorteFiguraTransporteTiposFiguraService.deleteByProcedencia(procedencia);
            result = _cartaPorteMercanciasService.deleteByProcedencia(procedencia);
            result = _cartaPorteRepository.deleteWhereProcedencia(procedencia);
            return result;
        }

        public CartaPorteModel get(string uuid)
        {
            // The entity from findOne is mapped as is. What a uuid with no match produces depends
            // on the repository and MapingEntitiesToModel.
            var result = _cartaPorteRepository.findOne(uuid);
            return CartaPorteExtension.MapingEntitiesToModel(result);
        }

        public IEnumerable<CartaPorteModel> getAll()
        {
            IEnumerable<CartaPorte> result = _cartaPorteRepository.findAll();
            return CartaPorteExtension.MapingIEnumerableEntitiesToModel(result);
        }

        public IEnumerable<CartaPorteModel> getAllProcedenciaCFDI(string procedencia)
        {
            IEnumerable<CartaPorte> result = _cartaPorteRepository.findAllProcedencia(procedencia);
            return CartaPorteExtension.MapingIEnumerableEntitiesToModel(result);
        }

        public bool update(CartaPorteModel value)
        {
            // The model is converted to an entity first because the repository's update works on
            // CartaPorte entities.
            var cartaporte = CartaPorteExtension.MapingModelToEntities(value);
            return _cartaPorteRepository.update(cartaporte);
        }
    }
}
