/*
 * Keeps a blacklist of taxpayers: each taxpayer row is linked to three child collections (credits,
 * localizations and nonexistent operations) through a GUID string generated at insert time.
 * Inserts write the parent first, with its "1" flags, and then each child stamped with that GUID;
 * cascading deletes look the parent up, remove the children by its GUID, and then remove the
 * parent. Queries load rows from the repository and filter them in memory by text, incidence type
 * and an RFC list, then page them. getAllWhereAsync stores its filtered, unpaged sequence in the
 * _contribuyentes field, and count(...) reads and clears it, so count must follow that call on the
 * same instance.
 */
using Common.src.Entidades.ListaNegra;
using Common.src.Enum;
using Common.src.Model.BlackList;
using Common.src.Model.Parametros;
using Common.src.Utilerias;
using Negocio.Contractos;
using Negocio.src.Contratos.BlackList;
using Negocio.src.Helpers;
using Negocio.src.Mappers.BlackList;
using AccesoDatos.src.Contratos.Lista_Negra;
using AccesoDatos.src.Repositorios.Lista_negra;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Common.src.Contratos.CRUD.Find.Async;
using Common.src.Model.Configuraciones;
using Negocio.src.Contratos.Catalogos;

namespace Negocio.src.Servicio.BlackList
{
    /// <summary>
    /// Serves the generic master-service contract and the origin-based delete and update contract
    /// over one repository and three child services. The child services are driven only through
    /// their add, delete and deleteAll members and their async forms.
    /// </summary>
    public class BlackContribuyenteService : IBlackContribuyenteService, IMasterService<BlackContribuyentesModel>, IOrigenProcedenciaService
    {
        private IBlackContribuyenteRepository _blackContribuyenteRepository;
        private IBlackCreditoService _blackCreditoService;
        private IBlackLocalizacionesService _blackLocalizacionesService;
        private IBlackOperacionesInexistentesService _blackOperacionesInexistentes;
        /// <summary>
        /// Filtered but unpaged result of the last getAllWhereAsync call. It stays a lazy sequence
        /// until count(...) consumes it and sets it back to null.
        /// </summary>
        private IEnumerable<BlackContribuyentes> _contribuyentes;
        private readonly Configuracion _configuracion;

        /// <summary>
        /// Each dependency left null is built here over the given connection and configuration, so
        /// callers can inject some parts and let the rest default.
        /// </summary>
        public BlackContribuyenteService(IDbConnection connection, Configuracion configuracion, IBlackContribuyenteRepository blackContribuyenteRepository = null, IBlackCreditoService blackCreditoService = null, IBlackLocalizacionesService blackLocalizacionesService = null, IBlackOperacionesInexistentesService blackOperacionesInexistentes = null)
        {
            _configuracion = configuracion;
            // validarConexion(connection) is called again for each default that gets built, once
            // per repository or service that was not supplied.
            _blackContribuyenteRepository = blackContribuyenteRepository ?? new BlackContribuyenteRepository(ConexionDbUtils.validarConexion(connection), configuracion);
            _blackCreditoService = blackCreditoService ?? new BlackCreditoService(ConexionDbUtils.validarConexion(connection), configuracion);
            _blackLocalizacionesService = blackLocalizacionesService ?? new BlackLocalizacionesService(ConexionDbUtils.validarConexion(connection), configuracion);
            _blackOperacionesInexistentes = blackOperacionesInexistentes ?? new BlackOperacionesInexistentesService(ConexionDbUtils.validarConexion(connection), configuracion);
        }

        public bool update(BlackContribuyentesModel value)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Synchronous insert. The taxpayer row with its flags is written first, then the child
        /// rows, each stamped with its fresh GUID (their foreign key). It always returns 0, never a
        /// generated id.
        /// </summary>
        public int add(BlackContribuyentesModel value)
        {
            int id = 0;
            if (value == null)
            {
                throw new ArgumentNullException("Los contribuyentes son requeridos");
            }

            // One GUID per taxpayer. Its string form becomes the parent's IdGuidContribuyente and
            // the foreign key of every child written below.
            Guid guid = Guid.NewGuid();
            var contribuyente = BlackContribuyenteMapping.MapingModelToEntities(value);
            contribuyente.IdGuidContribuyente = guid.ToString();
            // A flag is set to "1" only for a non-empty list. For a null or empty list the flag
            // keeps whatever value the mapper gave it. These flags are what the TipoIncidencias
            // filters in the query methods test.
            if (value.Creditos != null && value.Creditos.Count > 0)
                contribuyente.IsCreditos = "1";
            if (value.Locaalizaciones != null && value.Locaalizaciones.Count > 0)
                contribuyente.IsLocalizaciones = "1";
            if (value.OperacionesInexistentes != null && value.OperacionesInexistentes.Count > 0)
                contribuyente.IsOperacionesInexistentes = "1";
            // The parent goes in before any child, so each child insert refers to a taxpayer that
            // has already been written.
            _blackContribuyenteRepository.add(contribuyente);
            if (value.Creditos != null)
            {
                if (value.Creditos.Count > 0)
                {
                    foreach (var credito in value.Creditos)
                    {
                        // This sets the key on the caller's own model objects, so after add
                        // returns, the items in value carry the new GUID.
                        credito.IdGuidContribuyente = guid.ToString();
                        _blackCreditoService.add(credito);
                    }
                }
            }
            if (value.Locaalizaciones != null)
            {
                if (value.Locaalizaciones.Count > 0)
                {
                    foreach (var localizacion in value.Locaalizaciones)
                    {
                        localizacion.IdGuidContribuyente = guid.ToString();
                        _blackLocalizacionesService.add(localizacion);
                    }
                }
            }
            if (value.OperacionesInexistentes != null)
            {
                if (value.OperacionesInexistentes.Count > 0)
                {
                    foreach (var operacion in value.OperacionesInexistentes)
                    {
                        operacion.IdGuidContribuyente = guid.ToString();
                        _blackOperacionesInexistentes.add(operacion);
                    }
                }
            }
            return id;
        }

        /// <summary>
        /// Async twin of add, with the same null check, GUID, flags and parent-then-children order.
        /// Each insert is awaited before the next begins, so children are written one at a time in
        /// list order. It returns 0.
        /// </summary>
        public async Task<int> addAsync(BlackContribuyentesModel value)
        {
            int id = 0;

            if (value == null)
            {
                throw new ArgumentNullException("Los contribuyentes son requeridos");
            }

            Guid guid = Guid.NewGuid();
            var contribuyente = BlackContribuyenteMapping.MapingModelToEntities(value);
            contribuyente.IdGuidContribuyente = guid.ToString();
            if (value.Creditos != null)
            {
                if (value.Creditos.Count > 0)
                {
                    contribuyente.IsCreditos = "1";
                }
            }
            if (value.Locaalizaciones != null)
            {
                if (value.Locaalizaciones.Count > 0)
                {
                    contribuyente.IsLocalizaciones = "1";
                }
            }
            if (value.OperacionesInexistentes != null)
            {
                if (value.OperacionesInexistentes.Count > 0)
                {
                    contribuyente.IsOperacionesInexistentes = "1";
                }
            }
            // The parent insert finishes before any child insert starts, matching the synchronous
            // order.
            await _blackContribuyenteRepository.addAsync(contribuyente);
            if (value.Creditos != null)
            {
                if (value.Creditos.Count > 0)
                {
                    foreach (var credito in value.Creditos)
                    {
                        credito.IdGuidContribuyente = guid.ToString();
                        await _blackCreditoService.addAsync(credito);
                    }
                }
            }
            if (value.Locaalizaciones != null)
            {
                if (value.Locaalizaciones.Count > 0)
                {
                    foreach (var localizacion in value.Locaalizaciones)
                    {
                        localizacion.IdGuidContribuyente = guid.ToString();
                        await _blackLocalizacionesService.addAsync(localizacion);
                    }
                }
            }
            if (value.OperacionesInexistentes != null)
            {
                if (value.OperacionesInexistentes.Count > 0)
                {
                    foreach (var operacion in value.OperacionesInexistentes)
                    {
                        operacion.IdGuidContribuyente = guid.ToString();
                        await _blackOperacionesInexistentes.addAsync(operacion);
                    }
                }
            }

            return id;
        }

        /// <summary>
        /// Deletes only the taxpayer row by the given key. Its child rows are left in place;
        /// deleteCascada removes them as well.
        /// </summary>
        public bool delete(string Value)
        {
            return _blackContribuyenteRepository.delete(Value);
        }

        /// <summary>
        /// Children are cleared before the parent table. Every call runs whatever the earlier ones
        /// returned, and each result overwrites isDelete, so the method returns only the
        /// repository's deleteAll result.
        /// </summary>
        public bool deleteAll()
        {
            bool isDelete = false;
            isDelete = _blackCreditoService.deleteAll();
            isDelete = _blackLocalizacionesService.deleteAll();
            isDelete = _blackOperacionesInexistentes.deleteAll();
            isDelete = _blackContribuyenteRepository.deleteAll();
            return isDelete;
        }

        /// <summary>
        /// Cascade by RFC: the parent is read first because its GUID is the key its children are
        /// stored under. Credits, nonexistent operations and localizations are then deleted by that
        /// GUID, and the parent last.
        /// </summary>
        public bool deleteCascada(string rfc)
        {
            bool isDelete = true;
            BlackContribuyentes contribuyente = _blackContribuyenteRepository.findOne(rfc);
            if (contribuyente != null)
            {
                string idContribuyente = "";
                idContribuyente = contribuyente.IdGuidContribuyente;
                _blackCreditoService.delete(idContribuyente);
                _blackOperacionesInexistentes.delete(idContribuyente);
                _blackLocalizacionesService.delete(idContribuyente);
            }
            // This runs even when no parent was found, so the result comes from the repository's
            // own delete for that RFC. The child deletes' results are not used.
            isDelete = _blackContribuyenteRepository.delete(rfc);
            return isDelete;
        }

        /// <summary>
        /// Async twin of deleteCascada. It looks the taxpayer up, awaits the three child deletes by
        /// its GUID in turn, and then deletes the parent by the original key.
        /// </summary>
        public async Task<bool> deleteCascadaAsync(string value)
        {
            bool isDelete = true;
            BlackContribuyentes contribuyente = await _blackContribuyenteRepository.findOneAsync(value);
            if (contribuyente != null)
            {
                string idContribuyente = "";
                idContribuyente = contribuyente.IdGuidContribuyente;
                await _blackCreditoService.deleteAsync(idContribuyente);
                await _blackOperacionesInexistentes.deleteAsync(idContribuyente);
                await _blackLocalizacionesService.deleteAsync(idContribuyente);
            }
            isDelete = await _blackContribuyenteRepository.deleteAsync(value);
            return isDelete;
        }

        /// <summary>
        /// The parent table is emptied before the three child tables, the reverse of deleteAll.
        /// Only the parent result is returned; the child results are ignored.
        /// </summary>
        public bool deleteAllCascada()
        {
            bool isDelete = true;
            isDelete = _blackContribuyenteRepository.deleteAll();
            _blackCreditoService.deleteAll();
            _blackOperacionesInexistentes.deleteAll();
            _blackLocalizacionesService.deleteAll();
            return isDelete;
        }

        /// <summary>
        /// Reads one taxpayer by the given key and maps it to the model. Child collections are
        /// filled only if the mapper does so.
        /// </summary>
        public BlackContribuyentesModel get(string Id)
        {
            BlackContribuyentes contribuyente = _blackContribuyenteRepository.findOne(Id);
            return BlackContribuyenteMapping.MapingEntitiesToModel(contribuyente);
        }

        public async Task<BlackContribuyentesModel> getAsync(string Id)
        {
            BlackContribuyentes contribuyente = await _blackContribuyenteRepository.findOneAsync(Id);
            return BlackContribuyenteMapping.MapingEntitiesToModel(contribuyente);
        }

        /// <summary>
        /// Loads every taxpayer row and maps the whole set.
        /// </summary>
        public IEnumerable<BlackContribuyentesModel> getAll()
        {
            IEnumerable<BlackContribuyentes> contribuyentes = _blackContribuyenteRepository.findAll();
            return BlackContribuyenteMapping.MapingIEnumerableEntitiesToModel(contribuyentes);
        }

        public IEnumerable<BlackContribuyentesModel> getAllCondicion(BlackContribuyentesModel comprobante, int desde, int hasta)
        {
            throw new NotImplementedException();
        }

        public IEnumerable<BlackContribuyentesModel> getAllCondicion(BlackContribuyentesModel comprobante, string orderBy = null, int desde = 0, int hasta = 100)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Async form of getAll: it awaits the full load and then maps the rows.
        /// </summary>
        public async Task<IEnumerable<BlackContribuyentesModel>> getAllAsync()
        {
            IEnumerable<BlackContribuyentes> contribuyentes = await _blackContribuyenteRepository.findAllAsync();
            return BlackContribuyenteMapping.MapingIEnumerableEntitiesToModel(contribuyentes);
        }

        /// <summary>
        /// Builds a SQL condition only when IsOrderBy is set, fetches through the repository, and
        /// then narrows the rows in memory. Example: BusquedaAvanzada "abc" keeps rows whose RFC,
        /// RazonSocial or TipoPersona contains "abc" in any case. The filtered sequence is kept in
        /// _contribuyentes for count(...), and only the page from desde is mapped.
        /// </summary>
        public async Task<IEnumerable<BlackContribuyentesModel>> getAllWhereAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL, int desde = 0, int hasta = 100, string orderBy = null)
        {
            var sqlWhere = "";
            IEnumerable<BlackContribuyentes> contribuyentes = new List<BlackContribuyentes>();

            // When IsOrderBy is false, sqlWhere stays an empty string, and that is what goes to
            // findWHereAsync.
            if (ParametrosBusquedaSQL.IsOrderBy)
            {
                sqlWhere = SqlCondicionesUtils.convertParametrosBusquedaSQToSqlWhere(ParametrosBusquedaSQL, orderBy);
            }
            _contribuyentes = await _blackContribuyenteRepository.findWHereAsync(sqlWhere);

            if (_contribuyentes != null)
            {
                // Count() here counts the string's characters, so an empty BusquedaAvanzada falls
                // through to the field-by-field branch. In this branch the three fields are OR-ed,
                // and the inner null tests always take the comparison side because null was ruled
                // out above.
                if (ParametrosBusquedaSQL.BusquedaAvanzada is not null && ParametrosBusquedaSQL.BusquedaAvanzada.Count() > 0)
                {
                    _contribuyentes = _contribuyentes.Where(x => (ParametrosBusquedaSQL.BusquedaAvanzada == null ? x.RFC.Contains("") : x.RFC.Trim().ToLower().Contains(ParametrosBusquedaSQL.BusquedaAvanzada.Trim().ToLower()))
                        || (ParametrosBusquedaSQL.BusquedaAvanzada == null ? x.RazonSocial.Contains("") : x.RazonSocial.Trim().ToLower().Contains(ParametrosBusquedaSQL.BusquedaAvanzada.Trim().ToLower()))
                        || (ParametrosBusquedaSQL.BusquedaAvanzada == null ? x.TipoPersona.Contains("") : x.TipoPersona.Trim().ToLower().Contains(ParametrosBusquedaSQL.BusquedaAvanzada.Trim().ToLower()))
                    );
                }
                else
                {
                    // Field-by-field search: the three conditions are AND-ed, and a null criterion
                    // turns into Contains(""), which matches any non-null value. Comparison is
                    // trimmed, lower-cased substring matching.
                    _contribuyentes = _contribuyentes.Where(x => (ParametrosBusquedaSQL.RFCContribuyente == null ? x.RFC.Contains("") : x.RFC.Trim().ToLower().Contains(ParametrosBusquedaSQL.RFCContribuyente.Trim().ToLower()))
                        && (ParametrosBusquedaSQL.RazonSocialContribuyente == null ? x.RazonSocial.Contains("") : x.RazonSocial.Trim().ToLower().Contains(ParametrosBusquedaSQL.RazonSocialContribuyente.Trim().ToLower()))
                        && (ParametrosBusquedaSQL.TipoPersona == null ? x.TipoPersona.Contains("") : x.TipoPersona.Trim().ToLower().Contains(ParametrosBusquedaSQL.TipoPersona.Trim().ToLower()))
                    );
                    // Only these three incidence types add a filter. Any other TipoIncidencias
                    // value leaves the rows as they are.
                    switch (ParametrosBusquedaSQL.TipoIncidencias)
                    {

                        case TipoIncidencias.INCUMPLIDOS:
                            // Tests the flag set by add. With isTipoIncidencia "1", only taxpayers
                            // written with a non-empty Creditos list pass. A null isTipoIncidencia
                            // matches any non-null flag.
                            _contribuyentes = _contribuyentes.Where(x =>
                                (ParametrosBusquedaSQL.isTipoIncidencia == null ? x.IsCreditos.Contains("") : x.IsCreditos.Contains(ParametrosBusquedaSQL.isTipoIncidencia))
                            );
                            break;
                        case TipoIncidencias.NO_LOCALIZADOS:
                            _contribuyentes = _contribuyentes.Where(x =>
                                (ParametrosBusquedaSQL.isTipoIncidencia == null ? x.IsLocalizaciones.Contains("") : x.IsLocalizaciones.Contains(ParametrosBusquedaSQL.isTipoIncidencia))
                            );
                            break;
                        case TipoIncidencias.OPERACIONES_INEXISTENTES:
                            _contribuyentes = _contribuyentes.Where(x =>
                                (ParametrosBusquedaSQL.isTipoIncidencia == null ? x.IsOperacionesInexistentes.Contains("") : x.IsOperacionesInexistentes.Contains(ParametrosBusquedaSQL.isTipoIncidencia))
                            );
                            break;

                    }
                }

                // Replaces the result with one row per requested RFC, in the order of listaRFC,
                // using exact, case-sensitive matching. RFCs with no row are skipped, and an RFC
                // listed twice yields its first match twice.
                if (ParametrosBusquedaSQL.listaRFC is not null)
                {
                    List<BlackContribuyentes> contribuyenteRFCs = new();
                    foreach (string rfc in ParametrosBusquedaSQL.listaRFC)
                    {
                        BlackContribuyentes blackList = _contribuyentes.Where(x => x.RFC == rfc).FirstOrDefault();
                        if (blackList is not null)
                        {
                            contribuyenteRFCs.Add(blackList);
                        }
                    }

                    _contribuyentes = contribuyenteRFCs;
                }

                // The field keeps the unpaged set, so count(...) reports the full match count
                // rather than the page size.
                contribuyentes = _contribuyentes;
                // hasta is a page size, not an end index. For example, desde 20 and hasta 10
                // return rows 21 to 30, and ToArray fixes that page.
                contribuyentes = contribuyentes.Skip(desde).Take(hasta).ToArray();
            }



            return BlackContribuyenteMapping.MapingIEnumerableEntitiesToModel(contribuyentes);
        }

        /// <summary>
        /// Synchronous search with the same text and incidence filters as getAllWhereAsync. It
        /// loads all rows with findAll, builds no SQL condition, does no paging and leaves the
        /// _contribuyentes field untouched.
        /// </summary>
        public IEnumerable<BlackContribuyentesModel> getAllWhere(ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            // This local variable hides the field of the same name, so nothing here is seen by
            // count(...).
            IEnumerable<BlackContribuyentes> _contribuyentes = new List<BlackContribuyentes>();
            _contribuyentes = _blackContribuyenteRepository.findAll();

            if (_contribuyentes != null)
            {
                if (ParametrosBusquedaSQL.BusquedaAvanzada is not null && ParametrosBusquedaSQL.BusquedaAvanzada.Count() > 0)
                {
                    _contribuyentes = _contribuyentes.Where(x => (ParametrosBusquedaSQL.BusquedaAvanzada == null ? x.RFC.Contains("") : x.RFC.Trim().ToLower().Contains(ParametrosBusquedaSQL.BusquedaAvanzada.Trim().ToLower()))
                        || (ParametrosBusquedaSQL.BusquedaAvanzada == null ? x.RazonSocial.Contains("") : x.RazonSocial.Trim().ToLower().Contains(ParametrosBusquedaSQL.BusquedaAvanzada.Trim().ToLower()))
                        || (ParametrosBusquedaSQL.BusquedaAvanzada == null ? x.TipoPersona.Contains("") : x.TipoPersona.Trim().ToLower().Contains(ParametrosBusquedaSQL.BusquedaAvanzada.Trim().ToLower()))
                    );
                }
                else
                {
                    _contribuyentes = _contribuyentes.Where(x => (ParametrosBusquedaSQL.RFCContribuyente == null ? x.RFC.Contains("") : x.RFC.Trim().ToLower().Contains(ParametrosBusquedaSQL.RFCContribuyente.Trim().ToLower()))
                        && (ParametrosBusquedaSQL.RazonSocialContribuyente == null ? x.RazonSocial.Contains("") : x.RazonSocial.Trim().ToLower().Contains(ParametrosBusquedaSQL.RazonSocialContribuyente.Trim().ToLower()))
                        && (ParametrosBusquedaSQL.TipoPersona == null ? x.TipoPersona.Contains("") : x.TipoPersona.Trim().ToLower().Contains(ParametrosBusquedaSQL.TipoPersona.Trim().ToLower()))
                    );
                    switch (ParametrosBusquedaSQL.TipoIncidencias)
                    {

                        case TipoIncidencias.INCUMPLIDOS:
                            _contribuyentes = _contribuyentes.Where(x =>
                                (ParametrosBusquedaSQL.isTipoIncidencia == null ? x.IsCreditos.Contains("") : x.IsCreditos.Contains(ParametrosBusquedaSQL.isTipoIncidencia))
                            );
                            break;
                        case TipoIncidencias.NO_LOCALIZADOS:
                            _contribuyentes = _contribuyentes.Where(x =>
                                (ParametrosBusquedaSQL.isTipoIncidencia == null ? x.IsLocalizaciones.Contains("") : x.IsLocalizaciones.Contains(ParametrosBusquedaSQL.isTipoIncidencia))
                            );
                            break;
                        case TipoIncidencias.OPERACIONES_INEXISTENTES:
                            _contribuyentes = _contribuyentes.Where(x =>
                                (ParametrosBusquedaSQL.isTipoIncidencia == null ? x.IsOperacionesInexistentes.Contains("") : x.IsOperacionesInexistentes.Contains(ParametrosBusquedaSQL.isTipoIncidencia))
                            );
                            break;

                    }
                }

                if (ParametrosBusquedaSQL.listaRFC is not null)
                {
                    // Unlike the async version, this keeps the source order and returns each
                    // matching row once, however many times its RFC appears in listaRFC.
                    _contribuyentes = _contribuyentes.Where(x => ParametrosBusquedaSQL.listaRFC.Contains(x.RFC));
                }
            }
            return BlackContribuyenteMapping.MapingIEnumerableEntitiesToModel(_contribuyentes);
        }

        /// <summary>
        /// The parameter is not read. The count comes from the sequence left by the last
        /// getAllWhereAsync, and it re-runs those lazy filters. The field is then cleared, so a
        /// second call, or a call with no search before it, returns 0.
        /// </summary>
        public int count(ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            var count = 0;
            if (_contribuyentes != null)
            {
                count = _contribuyentes.Count();
                _contribuyentes = null;
            }
            return count;
        }

        /// <summary>
        /// Loads every taxpayer row and counts them in memory.
        /// </summary>
        public async Task<int> countAsync()
        {
            IEnumerable<BlackContribuyentes> contribuyente = await _blackContribuyenteRepository.findAllAsync();
            return contribuyente.Count();
        }

        /// <summary>
        /// Recomputes, over all rows, the match count for the same text and incidence filters used
        /// by the searches. The listaRFC filter is not applied here, and this method does not
        /// depend on _contribuyentes.
        /// </summary>
        public async Task<int> countWhereAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            IEnumerable<BlackContribuyentes> contribuyentes = await _blackContribuyenteRepository.findAllAsync();
            if (contribuyentes != null)
            {
                if (ParametrosBusquedaSQL.BusquedaAvanzada is not null && ParametrosBusquedaSQL.BusquedaAvanzada.Count() > 0)
                {
                    contribuyentes = contribuyentes.Where(x => (ParametrosBusquedaSQL.BusquedaAvanzada == null ? x.RFC.Contains("") : x.RFC.Trim().ToLower().Contains(ParametrosBusquedaSQL.BusquedaAvanzada.Trim().ToLower()))
                        || (ParametrosBusquedaSQL.BusquedaAvanzada == null ? x.RazonSocial.Contains("") : x.RazonSocial.Trim().ToLower().Contains(ParametrosBusquedaSQL.BusquedaAvanzada.Trim().ToLower()))
                        || (ParametrosBusquedaSQL.BusquedaAvanzada == null ? x.TipoPersona.Contains("") : x.TipoPersona.Trim().ToLower().Contains(ParametrosBusquedaSQL.BusquedaAvanzada.Trim().ToLower()))
                    );
                }
                else
                {
                    contribuyentes = contribuyentes.Where(x => (ParametrosBusquedaSQL.RFCContribuyente == null ? x.RFC.Contains("") : x.RFC.Trim().ToLower().Contains(ParametrosBusquedaSQL.RFCContribuyente.Trim().ToLower()))
                        && (ParametrosBusquedaSQL.RazonSocialContribuyente == null ? x.RazonSocial.Contains("") : x.RazonSocial.Trim().ToLower().Contains(ParametrosBusquedaSQL.RazonSocialContribuyente.Trim().ToLower()))
                        && (ParametrosBusquedaSQL.TipoPersona == null ? x.TipoPersona.Contains("") : x.TipoPersona.Trim().ToLower().Contains(ParametrosBusquedaSQL.TipoPersona.Trim().ToLower()))
                    );
                    switch (ParametrosBusquedaSQL.TipoIncidencias)
                    {

                        case TipoIncidencias.INCUMPLIDOS:
                            contribuyentes = contribuyentes.Where(x =>
                                (ParametrosBusquedaSQL.isTipoIncidencia == null ? x.IsCreditos.Contains("") : x.IsCreditos.Contains(ParametrosBusquedaSQL.isTipoIncidencia))
                            );
                            break;
                        case TipoIncidencias.NO_LOCALIZADOS:
                            contribuyentes = contribuyentes.Where(x =>
                                (ParametrosBusquedaSQL.isTipoIncidencia == null ? x.IsLocalizaciones.Contains("") : x.IsLocalizaciones.Contains(ParametrosBusquedaSQL.isTipoIncidencia))
                            );
                            break;
                        case TipoIncidencias.OPERACIONES_INEXISTENTES:
                            contribuyentes = contribuyentes.Where(x =>
                                (ParametrosBusquedaSQL.isTipoIncidencia == null ? x.IsOperacionesInexistentes.Contains("") : x.IsOperacionesInexistentes.Contains(ParametrosBusquedaSQL.isTipoIncidencia))
                            );
                            break;

                    }
                }
            }
            // Returns the count of the filtered sequence, with no paging applied.
            return contribuyentes.Count();
        }

        /// <summary>
        /// Removes every taxpayer with the given origin together with its children. Returns false
        /// without touching storage when the origin is null or empty.
        /// </summary>
        public bool deleteByOrigenProcedencia(string origenProcedencia)
        {
            bool isDelete = false;
            if (origenProcedencia is not null)
            {
                // Any() on a string is true when it has at least one character, so an empty origin
                // is treated like null.
                if (origenProcedencia.Any())
                {
                    IEnumerable<BlackContribuyentes> _contribuyentes = _blackContribuyenteRepository.findWhereOrigenProcedencia(origenProcedencia);
                    if (_contribuyentes != null)
                    {
                        // Each taxpayer's credits, nonexistent operations and localizations are
                        // deleted by its GUID before the parents are removed.
                        foreach (BlackContribuyentes contribuyente in _contribuyentes)
                        {
                            string idContribuyente = "";
                            idContribuyente = contribuyente.IdGuidContribuyente;
                            _blackCreditoService.delete(idContribuyente);
                            _blackOperacionesInexistentes.delete(idContribuyente);
                            _blackLocalizacionesService.delete(idContribuyente);
                        }
                    }
                    // The parent rows are removed in one repository call by origin. Its result is
                    // the method's result; the child deletes' results are not used.
                    isDelete = _blackContribuyenteRepository.deleteByOrigenProcedencia(origenProcedencia);
                }
            }
            return isDelete;
        }

        /// <summary>
        /// Hands both origin values to the repository update and returns its result, in isDelete. A
        /// null or empty origenProcedencia returns false without any call, and
        /// origenProcedenciaTodos is passed through as given.
        /// </summary>
        public bool updateByOrigenProcedencia(string origenProcedencia, string origenProcedenciaTodos)
        {
            bool isDelete = false;
            if (origenProcedencia is not null)
            {
                if (origenProcedencia.Any())
                {
                    isDelete = _blackContribuyenteRepository.updateByOrigenProcedencia(origenProcedencia, origenProcedenciaTodos);
                }
            }
            return isDelete;
        }
    }
}
