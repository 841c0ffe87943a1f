/*
 * Sits between callers and the employee repository, converting EmpleadoModel to and from
 * repository entities through EmpleadoMapping and keying records by RFC. add and addAsync upsert:
 * an unknown RFC is inserted, while a known one only has its invoice date range widened and an
 * origin of "3" or "4" merged into "1", which deleteRFC later splits back. The search methods load
 * rows from the repository and then filter them in memory by RFC and RazonSocial. getAllWhereAsync
 * and countWhereAsync store their filtered set in _empleados, and count reads that set, so count
 * only gives a nonzero result after one of them has run on the same instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AccesoDatos.src.Contratos.Catalogos;
using Common.src.Entidades.Catalogos;
using Common.src.Model.Catalogos;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Negocio.src.Contratos.Catalogos;
using Negocio.src.Helpers;
using Negocio.src.Mappers.Catalogos;

namespace Negocio.src.Servicio.CatalogoService
{
    public class EmpleadoService : IEmpleadoService
    {
        private readonly System.Data.IDbConnection _connection;
        private readonly IEmpleadoRepository _empleadoRepository;
        /// <summary>
        /// Filtered result of the last getAllWhereAsync or countWhereAsync, null until either runs.
        /// It holds the deferred Where sequence rather than an array, so count enumerates it again
        /// and re-applies its own filter on top.
        /// </summary>
        private IEnumerable<Empleado> _empleados;
        private readonly Configuracion _configuracion;

        /// <summary>
        /// Passing a repository replaces the default. When it is null, an EmpleadoRepository is
        /// built from the same connection and configuration.
        /// </summary>
        public EmpleadoService(System.Data.IDbConnection connection, Configuracion configuracion, 
            IEmpleadoRepository empleadoRepository = null)
        {
           _connection = connection;
            _configuracion = configuracion;
            _empleadoRepository = empleadoRepository ?? new EmpleadoRepository(connection, _configuracion);
        }

        /// <summary>
        /// Upsert keyed by RFC that returns 1 on every path that does not throw. For example, with
        /// a stored range from day 10 to day 20, an incoming range from 5 to 15 triggers only the
        /// first-invoice update, and one from 12 to 25 triggers only the last-invoice update.
        /// </summary>
        public int add(EmpleadoModel value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("Empleado vacio");
            }

            var id = "";
            id = value.RFC;
            // A null result is taken to mean no stored row, and the model is inserted instead.
            var getValue = get(id);
            if (getValue != null)
            {
                // Each date is widened independently: an earlier first invoice and a later last
                // invoice in the same model are both applied.
                if (value.FechaPrimeraFactura < getValue.FechaPrimeraFactura)
                {
                    // The whole model is mapped, so which columns change depends on
                    // updatePrimeraFacturaUpdate in the repository.
                    var entitieGet = EmpleadoMapping.MapingModelToEntities(value);
                    _empleadoRepository.updatePrimeraFacturaUpdate(entitieGet);
                }
                if (value.FechaUltimaFactura > getValue.FechaUltimaFactura)
                {
                    var entitieGet = EmpleadoMapping.MapingModelToEntities(value);
                    _empleadoRepository.updateUltimaFacturaUpdate(entitieGet);
                }

                //actualizar la procedencia
                if (getValue.OrigenProcedencia == "3")
                {
                    if (value.OrigenProcedencia == "4")
                    {
                        updateProcedencia(id, "1");
                    }
                }
                else if (getValue.OrigenProcedencia == "4")
                {
                    if (value.OrigenProcedencia == "3")
                    {
                        updateProcedencia(id, "1");
                    }
                }
            }
            else
            {
                // A new row keeps whatever OrigenProcedencia the incoming model carries.
                var entitie = EmpleadoMapping.MapingModelToEntities(value);
                _empleadoRepository.add(entitie);
            }

            return 1;
        }

        /// <summary>
        /// Same steps and order as add (lookup, first date, last date, origin merge), with each
        /// repository call awaited in turn.
        /// </summary>
        public async Task<int> addAsync(EmpleadoModel value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("Empleado vacio");
            }

            string rfc = "";
            rfc = value.RFC;
            var cliente = await getAsync(rfc);

            if (cliente != null)
            {
                if (value.FechaPrimeraFactura < cliente.FechaPrimeraFactura)
                {
                    var entitie = EmpleadoMapping.MapingModelToEntities(value);
                    await _empleadoRepository.updatePrimeraFacturaUpdateAsync(entitie);
                }
                if (value.FechaUltimaFactura > cliente.FechaUltimaFactura)
                {
                    var entitie = EmpleadoMapping.MapingModelToEntities(value);
                    await _empleadoRepository.updateUltimaFacturaUpdateAsync(entitie);
                }

                //actualizar la procedencia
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
                var entitie = EmpleadoMapping.MapingModelToEntities(value);
                // The insert result is not inspected; the method still returns 1.
                var resultAB = await _empleadoRepository.addAsync(entitie);
            }

            return 1;
        }

        /// <summary>
        /// Deletes the row whatever its origin, unlike deleteRFC, which may only change the origin.
        /// </summary>
        public bool delete(string Value)
        {
            return _empleadoRepository.delete(Value);

        }

        public bool deleteAll()
        {
            return _empleadoRepository.deleteAll();
        }

        /// <summary>
        /// The id is the RFC, matching how add and deleteRFC look rows up.
        /// </summary>
        public EmpleadoModel get(string id)
        {
            var entitie = _empleadoRepository.findOne(id);
            return EmpleadoMapping.MapingEntitiesToModel(entitie);

        }

        public async Task<EmpleadoModel> getAsync(string id)
        {
            var empleado = await _empleadoRepository.findOneAsync(id);
            return EmpleadoMapping.MapingEntitiesToModel(empleado);
        }

        public IEnumerable<EmpleadoModel> getAll()
        {
            var entitie = _empleadoRepository.findAll();
            return EmpleadoMapping.MapingIEnumerableEntitiesToModel(entitie);
        }

        public async Task<IEnumerable<EmpleadoModel>> getAllAsync()
        {
            var empleados = await _empleadoRepository.findAllAsync();
            return EmpleadoMapping.MapingIEnumerableEntitiesToModel(empleados);

        }

        /// <summary>
        /// A SQL condition is built only when IsOrderBy is set, and orderBy is passed through even
        /// if null. Paging is done in memory after filtering, so the converter gets 0, 0. desde is
        /// the number of rows skipped and hasta the number taken, not an end index: desde 100 with
        /// hasta 100 returns filtered rows 101 to 200.
        /// </summary>
        public async Task<IEnumerable<EmpleadoModel>> getAllWhereAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL, int desde = 0, int hasta = 100, string orderBy = null)
        {
            var sqlWhere = "";
            IEnumerable<Empleado> empleados = new List<Empleado>();

            if (ParametrosBusquedaSQL.IsOrderBy)
            {
                sqlWhere = SqlCondicionesUtils.convertParametrosBusquedaSQToSqlWhere(ParametrosBusquedaSQL, orderBy, 0, 0);
            }

            // Replaces the shared cache that count reads later.
            _empleados = await _empleadoRepository.findWHereAsync(sqlWhere);

            if (_empleados != null)
            {
                // Count() on the search text counts its characters, and a null text gives null,
                // which is not greater than 0. So advanced search applies only to non-empty text,
                // and inside the lambda the null check always takes the ToUpper branch. The match
                // is case-insensitive on either field: "abc" keeps RFC "XABCD" or RazonSocial "Abc
                // sa".
                if (ParametrosBusquedaSQL.BusquedaAvanzada?.Count() > 0)
                {
                    _empleados = _empleados
                                    .Where(x =>
                                        (ParametrosBusquedaSQL.BusquedaAvanzada == null ? x.RFC.Contains("") : x.RFC.ToUpper().Contains(ParametrosBusquedaSQL.BusquedaAvanzada.ToUpper()))
                                        ||
                                        (ParametrosBusquedaSQL.BusquedaAvanzada == null ? x.RazonSocial.Contains("") : x.RazonSocial.ToUpper().Contains(ParametrosBusquedaSQL.BusquedaAvanzada.ToUpper())));
                }
                else
                {
                    // Catalogue filters must both match. A null filter keeps every row through
                    // Contains(""), and an empty filter does the same.
                    _empleados = _empleados
                                 .Where(x =>
                                     (ParametrosBusquedaSQL.RFCCatalogo == null ? x.RFC.Contains("") : x.RFC.ToUpper().Contains(ParametrosBusquedaSQL.RFCCatalogo.ToUpper()))
                                     &&
                                     (ParametrosBusquedaSQL.RazonSocialCatalogo == null ? x.RazonSocial.Contains("") : x.RazonSocial.ToUpper().Contains(ParametrosBusquedaSQL.RazonSocialCatalogo.ToUpper())));
                }

                empleados = _empleados;
                // Slicing happens on a local copy, so _empleados keeps the full filtered set for
                // count.
                empleados = empleados.Skip(desde).Take(hasta).ToArray();

            }

            // When the repository returns null, the empty list created above is mapped instead.
            return EmpleadoMapping.MapingIEnumerableEntitiesToModel(empleados);
        }


        /// <summary>
        /// Filters the set cached by the last getAllWhereAsync or countWhereAsync on this instance,
        /// not a fresh query; returns 0 if neither has run. Each call filters a local copy, so
        /// the cache is left as it was and each call counts within that search only.
        /// </summary>
        public int count(ParametrosBusquedaSQL Value)
        {
            int count = 0;

            if (_empleados != null)
            {
                IEnumerable<Empleado> empleados = _empleados;
                if (Value.BusquedaAvanzada?.Count() > 0)
                {
                    empleados = empleados
                                    .Where(x =>
                                        (Value.BusquedaAvanzada == null ? x.RFC.Contains("") : x.RFC.ToUpper().Contains(Value.BusquedaAvanzada.ToUpper()))
                                        ||
                                        (Value.BusquedaAvanzada == null ? x.RazonSocial.Contains("") : x.RazonSocial.ToUpper().Contains(Value.BusquedaAvanzada.ToUpper())));
                }
                else
                {
                    empleados = empleados
                                    .Where(x =>
                                        (Value.RFCCatalogo == null ? x.RFC.Contains("") : x.RFC.ToUpper().Contains(Value.RFCCatalogo.ToUpper()))
                                        &&
                                        (Value.RazonSocialCatalogo == null ? x.RazonSocial.Contains("") : x.RazonSocial.ToUpper().Contains(Value.RazonSocialCatalogo.ToUpper())));

                }
                // Enumerating here runs the cached filter and this call's filter together.
                count = empleados.Count();
            }
            return count;
        }

        /// <summary>
        /// Loads every row with findAllAsync, with no SQL condition and no paging, so the number
        /// covers all matches across pages. It also overwrites the cache, so a following count with
        /// the same parameters returns the same total.
        /// </summary>
        public async Task<int> countWhereAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            IEnumerable<Empleado> empleados = new List<Empleado>();

            _empleados = await _empleadoRepository.findAllAsync();

            if (_empleados != null)
            {
                if (ParametrosBusquedaSQL.BusquedaAvanzada?.Count() > 0)
                {
                    _empleados = _empleados
                                    .Where(x =>
                                        (ParametrosBusquedaSQL.BusquedaAvanzada == null ? x.RFC.Contains("") : x.RFC.ToUpper().Contains(ParametrosBusquedaSQL.BusquedaAvanzada.ToUpper()))
                                        ||
                                            (ParametrosBusquedaSQL.BusquedaAvanzada == null ? x.RazonSocial.Contains("") : x.RazonSocial.ToUpper().Contains(ParametrosBusquedaSQL.BusquedaAvanzada.ToUpper())));
                }
                else
                {
                    _empleados = _empleados
                                    .Where(x =>
                                        (ParametrosBusquedaSQL.RFCCatalogo == null ? x.RFC.Contains("") : x.RFC.ToUpper().Contains(ParametrosBusquedaSQL.RFCCatalogo.ToUpper()))
                                        &&
                                        (ParametrosBusquedaSQL.RazonSocialCatalogo == null ? x.RazonSocial.Contains("") : x.RazonSocial.ToUpper().Contains(ParametrosBusquedaSQL.RazonSocialCatalogo.ToUpper())));

                }

                empleados = _empleados;
                // Materialised once so the Count below does not re-run the predicates.
                empleados = empleados.ToArray();

            }

            return empleados.Count();
        }

        /// <summary>
        /// The mapped entity is passed straight to the repository, and its boolean result is
        /// returned.
        /// </summary>
        public bool update(EmpleadoModel value)
        {
            var entitie = EmpleadoMapping.MapingModelToEntities(value);
            return _empleadoRepository.update(entitie);
        }

        /// <summary>
        /// Maps the model and defers to the repository's black-list update. The sync and async
        /// forms differ only in awaiting.
        /// </summary>
        public bool updateBlackListUpdate(EmpleadoModel instance)
        {
            var entitie = EmpleadoMapping.MapingModelToEntities(instance);
            return _empleadoRepository.updateBlackListUpdate(entitie);
        }

        public async Task<bool> updateBlackListUpdateAsync(EmpleadoModel instance)
        {
            var entitie = EmpleadoMapping.MapingModelToEntities(instance);
            return await _empleadoRepository.updateBlackListUpdateAsync(entitie);
        }

        /// <summary>
        /// Unlike getAllWhereAsync, a SQL condition is built only when orderBy is non-null and
        /// IsOrderBy is set. There is no paging, and the cache is not touched, so count is
        /// unaffected by this call.
        /// </summary>
        public IEnumerable<EmpleadoModel> getAllWhere(ParametrosBusquedaSQL ParametrosBusquedaSQL, string orderBy)
        {
            string sqlWhere = "";
            if (orderBy != null)
            {
                if (ParametrosBusquedaSQL.IsOrderBy)
                {
                    sqlWhere = SqlCondicionesUtils.convertParametrosBusquedaSQToSqlWhere(ParametrosBusquedaSQL, orderBy, 0, 0);
                }
            }

            // An empty sqlWhere is passed when no condition was built.
            var reader = _empleadoRepository.findWHere(sqlWhere);

            if (reader != null)
            {
                if (ParametrosBusquedaSQL.BusquedaAvanzada?.Count() > 0)
                {
                    reader = reader
                                    .Where(x =>
                                        (ParametrosBusquedaSQL.BusquedaAvanzada == null ? x.RFC.Contains("") : x.RFC.ToUpper().Contains(ParametrosBusquedaSQL.BusquedaAvanzada.ToUpper()))
                                        ||
                                        (ParametrosBusquedaSQL.BusquedaAvanzada == null ? x.RazonSocial.Contains("") : x.RazonSocial.ToUpper().Contains(ParametrosBusquedaSQL.BusquedaAvanzada.ToUpper())));
                }
                else
                {
                    reader = reader
                                    .Where(x =>
                                        (ParametrosBusquedaSQL.RFCCatalogo == null ? x.RFC.Contains("") : x.RFC.ToUpper().Contains(ParametrosBusquedaSQL.RFCCatalogo.ToUpper()))
                                        &&
                                        (ParametrosBusquedaSQL.RazonSocialCatalogo == null ? x.RazonSocial.Contains("") : x.RazonSocial.ToUpper().Contains(ParametrosBusquedaSQL.RazonSocialCatalogo.ToUpper())));

                }

                reader = reader.ToArray();
            }

            return EmpleadoMapping.MapingIEnumerableEntitiesToModel(reader);

        }

        /// <summary>
        /// The repository is called only for a non-null RFC with at least one character. add relies
        /// on this guard when it merges origins.
        /// </summary>
        public bool updateProcedencia(string rfc, string procedencia)
        {
            bool result = false;
            if (rfc != null)
            {
                if (rfc.Any())
                {
                    _empleadoRepository.updateProcedencia(rfc, procedencia);
                }
            }
            return result;
        }

        /// <summary>
        /// Async form with the same guard on a null or empty RFC before awaiting the repository.
        /// </summary>
        public async Task<bool> updateProcedenciaAsync(string rfc, string procedencia)
        {
            bool isOK = false;

            if (rfc != null)
            {
                if (rfc.Any())
                {
                    await _empleadoRepository.updateProcedenciaAsync(rfc, procedencia);
                }
            }
            return isOK;
        }

        /// <summary>
        /// Removes an RFC from one list. An entry in both lists (1) is not deleted: listing 1
        /// leaves it with origin 4 and listing 2 with origin 3. Any other origin is deleted
        /// outright whatever listing is given. Returns true when a row was updated or deleted.
        /// </summary>
        public bool deleteRFC(string rfc, string procedenciaListado)
        {
            bool result = false;
            if (rfc != null)
            {
                // An unknown RFC leaves result false without any repository write.
                var empleado = get(rfc);
                if (empleado != null)
                {
                    if (empleado.OrigenProcedencia == "1")
                    {
                        // For a stored origin of "1", a listing other than "1" or "2" changes
                        // nothing and returns false.
                        if (procedenciaListado == "1")
                        {
                            result = updateProcedencia(rfc, "4");
                        }
                        else if (procedenciaListado == "2")
                        {
                            result = updateProcedencia(rfc, "3");
                        }
                    }
                    else
                    {
                        result = _empleadoRepository.delete(rfc);
                    }

                }
            }

            return result;
        }

        /// <summary>
        /// A null or empty origin returns false without calling the repository.
        /// </summary>
        public bool deleteByOrigenProcedencia(string origenProcedencia)
        {
            bool result = false;

            if (origenProcedencia != null)
            {
                if (origenProcedencia.Any())
                {
                    result = _empleadoRepository.deleteByOrigenProcedencia(origenProcedencia);
                }
            }

            return result;
        }

        /// <summary>
        /// Only the first argument is checked for null or empty; origenProcedenciaTodos is passed
        /// through as given.
        /// </summary>
        public bool updateByOrigenProcedencia(string origenProcedencia, string origenProcedenciaTodos)
        {
            bool result = false;
            if (origenProcedencia != null)
            {
                if (origenProcedencia.Any())
                {
                    result = _empleadoRepository.updateByOrigenProcedencia(origenProcedencia, origenProcedenciaTodos);
                }
            }

            return result;
        }
    }
}
