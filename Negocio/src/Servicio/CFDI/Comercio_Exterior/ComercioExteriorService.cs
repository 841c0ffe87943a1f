/*
 * Manages the stored foreign-trade complement records. Single-record writes and reads go to one
 * repository; reads turn entities into models through the mapping extensions, and update turns a
 * model back into an entity. The two bulk deletes clear the five child services (emisor, receptor,
 * destinatario, propietario and mercancía) before the parent repository. Every collaborator can be
 * injected, and the constructor builds any that are left null over the same connection and
 * configuration.
 */
using AccesoDatos.src.Contratos.Comercio_Exterior;
using AccesoDatos.src.Repositorios.Comercio_Exterior;
using Common.src.Entidades.Comercio_Exterior;
using Common.src.Model.Comercio_Exterior;
using Common.src.Utilerias;
using Negocio.src.Contratos;
using Negocio.src.Contratos.CRUD.Find;
using Negocio.src.Contratos.Comercio_Exterior;
using Negocio.src.Mapping.CFDIApi.Comercio_Exterior;
using Common.src.Model.Configuraciones;
using System;
using System.Collections.Generic;
using Common.src.Contractos.CRUD.Add;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.CFDI.Comercio_Exterior
{
    public class ComercioExteriorService : IComercioExteriorService
    {
        /// <summary>
        /// Besides the repository, these five child services are used only by deleteAll and
        /// deleteByProcedencia; no other method here reaches them.
        /// </summary>
        private IComercioExteriorRepository _comercioExteriorRepository;
        private IComercioEmisorService _comercioEmisorService;
        private IComercioReceptorService _comercioReceptorService;
        private IComercioDestinatarioService _destinatarioService;
        private IComercioPropietarioService _propietarioService;
        private IComercioMercanciaService _mercanciaService;
        private readonly Configuracion _configuracion;
        private IDbConnection _connection;

        /// <summary>
        /// Each optional argument that is null is replaced by a default built from the same
        /// connection and configuracion. So tests can inject mocks for some collaborators and let
        /// the rest be built. Each default gets its own call to ConexionDbUtils.validarConexion on
        /// the connection.
        /// </summary>
        public ComercioExteriorService(IDbConnection connection, Configuracion configuracion,
                                      IComercioExteriorRepository comercioExteriorRepository = null,
                                      IComercioEmisorService comercioEmisorService = null,
                                      IComercioReceptorService comercioReceptorService = null, 
                                      IComercioDestinatarioService destinatarioService = null, 
                                      IComercioPropietarioService propietarioService = null,
                                      IComercioMercanciaService mercanciaService = null)
        {
            _connection = connection;
            _configuracion = configuracion;
            // Each default is built separately, so this service ends up with six collaborators
            // that share the connection passed in, not six separate connections.
            _comercioExteriorRepository = comercioExteriorRepository ?? new ComercioExteriorRepository(Common.src.Utilerias.ConexionDbUtils.validarConexion(connection), configuracion);
            _comercioEmisorService = comercioEmisorService ?? new ComercioEmisorService(Common.src.Utilerias.ConexionDbUtils.validarConexion(connection), configuracion);
            _comercioReceptorService = comercioReceptorService ?? new ComercioReceptorService(Common.src.Utilerias.ConexionDbUtils.validarConexion(connection), configuracion);
            _destinatarioService = destinatarioService ?? new ComercioDestinatarioService(Common.src.Utilerias.ConexionDbUtils.validarConexion(connection), configuracion);
            _propietarioService = propietarioService?? new ComercioPropietarioService(Common.src.Utilerias.ConexionDbUtils.validarConexion(connection), configuracion);
            _mercanciaService = mercanciaService?? new ComercioMercanciaService(Common.src.Utilerias.ConexionDbUtils.validarConexion(connection), configuracion);
        }

        /// <summary>
        /// A null value is rejected with ArgumentNullException before the repository is touched.
        /// Otherwise the entity is handed to the repository as it is, with no mapping step. The
        /// local id stays at its initial 0 and is what the method returns.
        /// </summary>
        public int add(ComercioExterior value)
        {
            if(value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }
            int id = 0;
             _comercioExteriorRepository.add(value);
            return id;
        }
        /// <summary>
        /// Mirrors add: the null check throws synchronously, and the repository call is awaited
        /// before the method returns its id.
        /// </summary>
        public async Task<int> addAsync(ComercioExterior value)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }
            int id = 0;
            await _comercioExteriorRepository.addAsync(value);     
            return id;
        }
        /// <summary>
        /// Both delete overloads go only to the parent repository; the child services are not
        /// called.
        /// </summary>
        public bool delete(string uuid, string procedencia) => _comercioExteriorRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);

        public bool delete(string uuid) => _comercioExteriorRepository.delete(uuid);

        /// <summary>
        /// The five child services are cleared first and the parent repository last. Each call's
        /// result is assigned to result in turn, so the value returned is the one from
        /// _comercioExteriorRepository.deleteAll.
        /// </summary>
        public bool deleteAll()
        {
            bool result = false;
            result = _comercioEmisorService.deleteAll();
            result = _comercioReceptorService.deleteAll();
            result = _destinatarioService.deleteAll();
            result = _propietarioService.deleteAll();
            result = _mercanciaService.deleteAll();
            result = _comercioExteriorRepository.deleteAll();
            return result;
        }

        /// <summary>
        /// Follows the same order as deleteAll, filtered by procedencia. The returned flag is again
        /// the one from the parent repository's deleteWhereProcedencia.
        /// </summary>
        public bool deleteByProcedencia(string procedencia)
        {
            bool result = false;
            result = _comercioEmisorService.deleteByProcedencia(procedencia);
            result = _comercioReceptorService.deleteByProcedencia(procedencia);
            result = _destinatarioService.deleteByProcedencia(procedencia);
            result = _propietarioService.deleteByProcedencia(procedencia);
            result = _mercanciaService.deleteByProcedencia(procedencia);
            result = _comercioExteriorRepository.deleteWhereProcedencia(procedencia);
            return result;
        }

        /// <summary>
        /// Looks up one record by uuid and converts the entity with MapingEntitiesToModel.
        /// </summary>
        public ComercioExteriorModel get(string uuid)
        {
            var value = _comercioExteriorRepository.findOne(uuid);
            return value.MapingEntitiesToModel();
        }

        public IEnumerable<ComercioExteriorModel> getAll()
        {
            var value = _comercioExteriorRepository.findAll();
            return value.MapingIEnumerableEntitiesToModel();
        }
        /// <summary>
        /// Returns only the records whose procedencia matches, mapped the same way as getAll.
        /// </summary>
        public IEnumerable<ComercioExteriorModel> getAllProcedenciaCFDI(string procedencia)
        {
            var value = _comercioExteriorRepository.findAllProcedencia(procedencia);
            return value.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// The model is converted to an entity first, because the repository works on entities. The
        /// repository's bool result is passed back unchanged.
        /// </summary>
        public bool update(ComercioExteriorModel value)
        {
            var ce = value.MapingModelToEntities();
            return _comercioExteriorRepository.update(ce);
        }
    }
}
