/*
 * Manages a customer catalogue keyed by RFC. It converts ClienteModel objects to Cliente entities
 * through ClienteMapping and hands storage to an IClienteRepository, with synchronous and
 * asynchronous versions of most operations. Adding a customer whose RFC already exists merges the
 * new data into the stored row instead of inserting a second one: the invoice dates are widened,
 * and origins "3" and "4" combine into "1". deleteRFC splits a customer in origin "1" back to a
 * single origin. Searches fetch rows from the repository and then filter them in memory by RFC and
 * RazonSocial. getAllWhere and getAllWhereAsync store their filtered result in _clientes, which
 * count reads later, so an instance keeps state between calls and count depends on an earlier
 * search on the same instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using AccesoDatos.src.Contratos.Catalogos;
using Common.src.Contratos.CRUD.Update;
using Common.src.Entidades.Catalogos;
using Common.src.Model.Catalogos;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Negocio.src.Contratos.Catalogos;
using Negocio.src.Helpers;
using Negocio.src.Mappers.Catalogos;

namespace Negocio.src.Servicio.CatalogoService
{
    public class ClienteService : IClienteService
    {
        private readonly IDbConnection _connection;
        private readonly IClienteRepository _clienteRepository;
        /// <summary>
        /// Holds the filtered, unpaged result of the last getAllWhere or getAllWhereAsync, which
        /// count reads. Each search on this instance replaces what the previous one left.
        /// </summary>
        private IEnumerable<Cliente> _clientes;
        private readonly Configuracion _configuracion;

        public ClienteService(IDbConnection connection, Configuracion configuracion,IClienteRepository clienteRepository = null)
        {
            _connection = connection;
            _configuracion = configuracion;
            // When no repository is passed, one is built from the same connection and
            // configuration. Passing one lets a caller supply a different implementation.
            _clienteRepository = clienteRepository ?? new ClienteRepository(connection, configuracion);
        }

        /// <summary>
        /// Inserts the customer when no row with its RFC exists, and otherwise merges it into the
        /// existing row. It returns 1 in every case that does not throw.
        /// </summary>
        public int add(ClienteModel value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("Cliente vacio");
            }

            string rfc = "";
            rfc = value.RFC;
            // This lookup by RFC decides between merging and inserting. Each merge step below is a
            // separate repository call that runs only when its own condition holds.
            var cliente = get(rfc);
            if (cliente != null)
            {
                // Each date is widened independently: an earlier first invoice and a later last
                // invoice in the same model are both applied.
                if (value.FechaPrimeraFactura < cliente.FechaPrimeraFactura)
                {
                    var entitie = ClienteMapping.MapingModelToEntities(value);
                    _clienteRepository.updatePrimeraFacturaUpdate(entitie);
                }
                if (value.FechaUltimaFactura > cliente.FechaUltimaFactura)
                {
                    var entitie = ClienteMapping.MapingModelToEntities(value);
                    _clienteRepository.updateUltimaFacturaUpdate(entitie);
                }
                // Origins merge only between "3" and "4". An existing "3" that receives "4", or an
                // existing "4" that receives "3", becomes "1". Equal origins or any other pair
                // leave the stored origin as it is.
                if (cliente.OrigenProcedencia == "3")
                {
                    if (value.OrigenProcedencia == "4")
                    {
                        updateProcedencia(rfc, "1");
                    }
                }
                else if (cliente.OrigenProcedencia == "4")
                {
                    if (value.OrigenProcedencia == "3")
                    {
                        updateProcedencia(rfc, "1");
                    }
                }

            }
            else
            {
                // No row has this RFC, so the whole mapped entity is inserted.
                var entitie = ClienteMapping.MapingModelToEntities(value);
                _clienteRepository.add(entitie);
            }

            return 1;
        }

        /// <summary>
        /// Follows the same merge-or-insert rules as add, awaiting each repository call before the
        /// next one starts.
        /// </summary>
        public async Task<int> addAsync(ClienteModel value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("Cliente vacio");
            }

            string rfc = "";
            rfc = value.RFC;
            var cliente = await getAsync(rfc);
            if (cliente != null)
            {
                if (value.FechaPrimeraFactura < cliente.FechaPrimeraFactura)
                {
                    var entitie = ClienteMapping.MapingModelToEntities(value);
                    await _clienteRepository.updatePrimeraFacturaUpdateAsync(entitie);
                }
                if (value.FechaUltimaFactura > cliente.FechaUltimaFactura)
                {
                    var entitie = ClienteMapping.MapingModelToEntities(value);
                    await _clienteRepository.updateUltimaFacturaUpdateAsync(entitie);
                }
                if (cliente.OrigenProcedencia == "3")
                {
                    if (value.OrigenProcedencia == "4")
                    {
                        await updateProcedenciaAsync(rfc, "1");
                    }
                }
                else if (cliente.OrigenProcedencia == "4")
                {
                    if (value.OrigenProcedencia == "3")
                    {
                        await updateProcedenciaAsync(rfc, "1");
                    }
                }
            }
            else
            {
                var entitie = ClienteMapping.MapingModelToEntities(value);
                await _clienteRepository.addAsync(entitie);
            }

            return 1;
        }

        /// <summary>
        /// Passes the key straight to the repository. deleteRFC calls the same repository delete
        /// with an RFC.
        /// </summary>
        public bool delete(string uuid)
        {
            return _clienteRepository.delete(uuid);
        }

        /// <summary>
        /// Returns true when a row was updated or deleted, otherwise false. A null
        /// RFC or an unknown customer does nothing.
        /// </summary>
        public bool deleteRFC(string rfc, string procedenciaListado)
        {
            bool isOk = false;
            if (rfc != null)
            {
                ClienteModel cliente = get(rfc);
                if (cliente != null)
                {
                    // Only origin "1" is split. Removal from listado "1" leaves the customer
                    // marked "4", and removal from listado "2" leaves it marked "3". Any other
                    // listado value changes nothing and returns false. A customer in any other
                    // origin is deleted outright.
                    if(cliente.OrigenProcedencia == "1")
                    {
                        if (procedenciaListado == "1")
                        {
                            isOk = updateProcedencia(rfc, "4");
                        }else if (procedenciaListado == "2")
                        {
                            isOk = updateProcedencia(rfc, "3");
                        }
                    }
                    else
                    {
                        isOk = _clienteRepository.delete(rfc);
                    }
                }
            }

            return isOk;
        }

        public bool deleteAll()
        {
            return _clienteRepository.deleteAll();
        }

        /// <summary>
        /// add and deleteRFC treat a null result from this method as an unknown RFC.
        /// </summary>
        public ClienteModel get(string id)
        {
            Cliente cliente = _clienteRepository.findOne(id);
            return ClienteMapping.MapingEntitiesToModel(cliente);
        }

        public async Task<ClienteModel> getAsync(string id)
        {
            Cliente cliente =  await _clienteRepository.findOneAsync(id);
            return ClienteMapping.MapingEntitiesToModel(cliente);
        }
        public IEnumerable<ClienteModel> getAll()
        {
            IEnumerable<Cliente> cliente = _clienteRepository.findAll();
            return ClienteMapping.MapingIEnumerableEntitiesToModel(cliente);
        }

        public async Task<IEnumerable<ClienteModel>> getAllAsync()
        {
            IEnumerable<Cliente> clientes = await _clienteRepository.findAllAsync();
            return ClienteMapping.MapingIEnumerableEntitiesToModel(clientes);
        }

        /// <summary>
        /// The SQL condition is built only when orderBy is non-null and IsOrderBy is set. Otherwise
        /// an empty condition is passed to findWHere.
        /// </summary>
        public IEnumerable<ClienteModel> getAllWhere(ParametrosBusquedaSQL ParametrosBusquedaSQL, string orderBy)
        {
            string sqlWhere = "";
            if (orderBy != null)
            {
                if (ParametrosBusquedaSQL.IsOrderBy)
                {
                    sqlWhere = SqlCondicionesUtils.convertParametrosBusquedaSQToSqlWhere(ParametrosBusquedaSQL, orderBy, 0, 0);
                }
            }
            IEnumerable<Cliente> clientes = _clienteRepository.findWHere(sqlWhere);
            if (clientes != null)
            {
                // A non-empty BusquedaAvanzada is a single term that must appear in RFC or in
                // RazonSocial, ignoring case because both sides are upper-cased. For example,
                // "abc" matches an RFC containing "ABC". Without it, the RFCCatalogo and
                // RazonSocialCatalogo filters must both match, and a null filter matches every row
                // because Contains("") is true.
                if ((ParametrosBusquedaSQL.BusquedaAvanzada?.Count() > 0) == true)
                {
                    clientes = clientes.Where(x => ((ParametrosBusquedaSQL.BusquedaAvanzada == null) ? x.RFC.Contains("") : x.RFC.ToUpper().Contains(ParametrosBusquedaSQL.BusquedaAvanzada.ToUpper())) ||
                                                   ((ParametrosBusquedaSQL.BusquedaAvanzada == null) ? x.RazonSocial.Contains("") : x.RazonSocial.ToUpper().Contains(ParametrosBusquedaSQL.BusquedaAvanzada.ToUpper())));
                }
                else {
                    clientes = clientes.Where(x => ((ParametrosBusquedaSQL.RFCCatalogo == null) ? x.RFC.Contains("") : x.RFC.ToUpper().Contains(ParametrosBusquedaSQL.RFCCatalogo.ToUpper())) &&
                                                   ((ParametrosBusquedaSQL.RazonSocialCatalogo == null) ? x.RazonSocial.ToUpper().Contains("") : x.RazonSocial.ToUpper().Contains(ParametrosBusquedaSQL.RazonSocialCatalogo.ToUpper())));
                 }
                // The result is materialised and kept for count. When the repository returns null,
                // this line is skipped and _clientes keeps the result of the earlier search.
                _clientes = clientes.ToArray();
            }
            return ClienteMapping.MapingIEnumerableEntitiesToModel(clientes);
        }
        
        /// <summary>
        /// Unlike getAllWhere, this method builds the SQL condition whenever IsOrderBy is set, even
        /// when orderBy is null. It returns null when the repository yields null.
        /// </summary>
        public async Task<IEnumerable<ClienteModel>> getAllWhereAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL, int desde = 0, int hasta = 100, string orderBy = null)
        {
            var sqlWhere = "";
            IEnumerable<ClienteModel> result = null;
            if (ParametrosBusquedaSQL.IsOrderBy)
            {
                sqlWhere = SqlCondicionesUtils.convertParametrosBusquedaSQToSqlWhere(ParametrosBusquedaSQL, orderBy, 0, 0);
            }
            // _clientes is overwritten here even when the repository returns null, so a count
            // after such a call returns 0.
            _clientes = await _clienteRepository.findWHereAsync(sqlWhere);
            if (_clientes != null)
            {
                // Same filter rules as getAllWhere, but the Where is not materialised. _clientes
                // therefore holds a deferred query, which runs again, reading the parameters
                // object as it is at that moment, each time count enumerates it.
                if ((ParametrosBusquedaSQL.BusquedaAvanzada?.Count() > 0) == true)
                {
                    _clientes = _clientes.Where(x => ((ParametrosBusquedaSQL.BusquedaAvanzada == null) ? x.RFC.Contains("") : x.RFC.ToUpper().Contains(ParametrosBusquedaSQL.BusquedaAvanzada.ToUpper())) ||
                                                     ((ParametrosBusquedaSQL.BusquedaAvanzada == null) ? x.RazonSocial.Contains("") : x.RazonSocial.ToUpper().Contains(ParametrosBusquedaSQL.BusquedaAvanzada.ToUpper())));
                }
                else
                {
                    _clientes = _clientes.Where(x => ((ParametrosBusquedaSQL.RFCCatalogo == null) ? x.RFC.Contains("") : x.RFC.ToUpper().Contains(ParametrosBusquedaSQL.RFCCatalogo.ToUpper())) &&
                                                     ((ParametrosBusquedaSQL.RazonSocialCatalogo == null) ? x.RazonSocial.ToUpper().Contains("") : x.RazonSocial.ToUpper().Contains(ParametrosBusquedaSQL.RazonSocialCatalogo.ToUpper())));
                }
                IEnumerable<Cliente> clientes = _clientes;
                
                // hasta is a row count, not an end index: desde 20 and hasta 10 return the 21st to
                // 30th matches. Only this page is mapped and returned, while _clientes keeps every
                // match, so count reports the total across all pages.
                clientes = clientes.Skip(desde).Take(hasta).ToArray();
                result = ClienteMapping.MapingIEnumerableEntitiesToModel(clientes);
            }
            return result;
        }

        /// <summary>
        /// Depends on a previous getAllWhere or getAllWhereAsync on this instance, and returns 0 if
        /// none has run. It filters a local copy, so _clientes is left as it was and each call
        /// counts within that search only.
        /// </summary>
        public int count(ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            int isOk = 0;
            if (_clientes != null)
            {
                IEnumerable<Cliente> clientes = _clientes;
                // Running the filter again with the same parameters used for the search leaves the
                // matches unchanged. For example, 35 matches shown 10 per page still count as 35.
                // Different parameters narrow the count within the earlier search's rows.
                if ((ParametrosBusquedaSQL.BusquedaAvanzada?.Count() > 0) == true)
                {
                    clientes = clientes.Where(x => ((ParametrosBusquedaSQL.BusquedaAvanzada == null) ? x.RFC.Contains("") : x.RFC.ToUpper().Contains(ParametrosBusquedaSQL.BusquedaAvanzada.ToUpper())) ||
                                                     ((ParametrosBusquedaSQL.BusquedaAvanzada == null) ? x.RazonSocial.Contains("") : x.RazonSocial.ToUpper().Contains(ParametrosBusquedaSQL.BusquedaAvanzada.ToUpper())));
                }
                else
                {
                    clientes = clientes.Where(x => ((ParametrosBusquedaSQL.RFCCatalogo == null) ? x.RFC.Contains("") : x.RFC.ToUpper().Contains(ParametrosBusquedaSQL.RFCCatalogo.ToUpper())) &&
                                                     ((ParametrosBusquedaSQL.RazonSocialCatalogo == null) ? x.RazonSocial.ToUpper().Contains("") : x.RazonSocial.ToUpper().Contains(ParametrosBusquedaSQL.RazonSocialCatalogo.ToUpper())));
                }
                isOk = clientes.Count();
            }
            return isOk;
        }
        
        /// <summary>
        /// Reads every row through findAllAsync with no SQL condition and filters it in memory with
        /// the same rules. It neither reads nor changes _clientes, so it does not need an earlier
        /// search.
        /// </summary>
        public async Task<int> countWhereAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            IEnumerable<Cliente> clientes = await _clienteRepository.findAllAsync();
            if (clientes != null)
            {
                if ((ParametrosBusquedaSQL.BusquedaAvanzada?.Count() > 0) == true)
                {
                    clientes = clientes.Where(x => ((ParametrosBusquedaSQL.BusquedaAvanzada == null) ? x.RFC.Contains("") : x.RFC.ToUpper().Contains(ParametrosBusquedaSQL.BusquedaAvanzada.ToUpper())) ||
                                                   ((ParametrosBusquedaSQL.BusquedaAvanzada == null) ? x.RazonSocial.Contains("") : x.RazonSocial.ToUpper().Contains(ParametrosBusquedaSQL.BusquedaAvanzada.ToUpper())));
                }
                else
                {
                    clientes = clientes.Where(x => ((ParametrosBusquedaSQL.RFCCatalogo == null) ? x.RFC.Contains("") : x.RFC.ToUpper().Contains(ParametrosBusquedaSQL.RFCCatalogo.ToUpper())) &&
                                                   ((ParametrosBusquedaSQL.RazonSocialCatalogo == null) ? x.RazonSocial.ToUpper().Contains("") : x.RazonSocial.ToUpper().Contains(ParametrosBusquedaSQL.RazonSocialCatalogo.ToUpper())));
                }
                clientes = clientes.ToArray();
            }
            return clientes.Count();
        }

        /// <summary>
        /// Maps the whole model and returns the repository's result flag unchanged.
        /// </summary>
        public bool update(ClienteModel value)
        {
            var entitie = ClienteMapping.MapingModelToEntities(value);
            return _clienteRepository.update(entitie);
        }

        /// <summary>
        /// Which stored columns change is decided by the repository's updateBlackListUpdate; this
        /// method only maps the model and passes it on.
        /// </summary>
        public bool updateBlackListUpdate(ClienteModel instance)
        {
            var entitie = ClienteMapping.MapingModelToEntities(instance);
            return _clienteRepository.updateBlackListUpdate(entitie);
        }

        public async Task<bool> updateBlackListUpdateAsync(ClienteModel instance)
        {
            var entitie = ClienteMapping.MapingModelToEntities(instance);
            return await _clienteRepository.updateBlackListUpdateAsync(entitie);
        }

        /// <summary>
        /// A null or empty RFC returns false without reaching the repository. Count() here is the
        /// LINQ count of the string's characters.
        /// </summary>
        public bool updateProcedencia(string rfc, string procedencia)
        {
            bool isOk = false;
            if(rfc != null)
            {
                if(rfc.Count() > 0)
                {
                    isOk = _clienteRepository.updateProcedencia(rfc, procedencia);
                }
            }
            return isOk;
        }

        public async Task<bool> updateProcedenciaAsync(string rfc, string procedencia)
        {
            bool isOk = false;
            if (rfc != null)
            {
                if (rfc.Count() > 0)
                {
                    isOk = await _clienteRepository.updateProcedenciaAsync(rfc, procedencia);
                }
            }
            return isOk;
        }

        /// <summary>
        /// Same guard as updateProcedencia: a null or empty origin deletes nothing and returns
        /// false.
        /// </summary>
        public bool deleteByOrigenProcedencia(string origenProcedencia)
        {
            bool isOk = false;
            if (origenProcedencia != null)
            {
                if (origenProcedencia.Count() > 0)
                {
                    isOk = _clienteRepository.deleteByOrigenProcedencia(origenProcedencia);
                }
            }
            return isOk;
        }

        /// <summary>
        /// Only origenProcedencia is checked. origenProcedenciaTodos is passed to the repository
        /// exactly as given, even when it is null.
        /// </summary>
        public bool updateByOrigenProcedencia(string origenProcedencia, string origenProcedenciaTodos)
        {
            bool isOk = false;
            if (origenProcedencia != null)
            {
                if (origenProcedencia.Count() > 0)
                {
                    isOk = _clienteRepository.updateByOrigenProcedencia(origenProcedencia, origenProcedenciaTodos);
                }
            }
            return isOk;
        }
    }
}
