/*
 * Manages logo records keyed by the company RFC: each call maps between the LogoModel used by
 * callers and the Logos entity stored by the repository, then delegates storage to the repository.
 * The search methods keep their filtered result in the shared _logos field. count then filters and
 * counts that stored set, so a count only reflects the last getAllWhere or getAllWhereAsync call,
 * and it is zero before either runs. add works as an insert-or-update keyed on RFCEmpresa. Several
 * interface members throw NotSupportedException.
 */
using AccesoDatos.Contratos;
using AccesoDatos.src.Contratos.Logos;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD.Update;
using Common.src.Entidades.Catalogos;
using Common.src.Model.Catalogos;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Negocio.Contractos;
using Negocio.src.Contratos.Catalogos;
using Negocio.src.Contratos.CRUD;
using Negocio.src.Contratos.CRUD.Count;
using Negocio.src.Contratos.CRUD.Find.CountAsync;
using Negocio.src.Contratos.CRUD.Find.GetAsync;
using Negocio.src.Helpers;
using Negocio.src.Mapping.Catalogos;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.CatalogoService
{
    public class LogoService: ILogoService,IMasterService<LogoModel>, IGetAllAsyn<LogoModel>, IGetAllWhereAsync<LogoModel>, ICountWhereAsync, IUpdateBlackList<LogoModel>, IOrigenProcedenciaService,ICount<ParametrosBusquedaSQL>, IAddAsync<LogoModel>
    {
        private readonly IDbConnection _connection;
        private readonly ILogosRepository _logoRepository;
        /// <summary>
        /// Last search result, often a deferred LINQ query that is only evaluated when enumerated;
        /// each search or count call overwrites it with a further-filtered version.
        /// </summary>
        private IEnumerable<Logos> _logos;
        private readonly Configuracion _configuracion;

        /// <summary>
        /// The repository is optional; when omitted, a LogoRepository is built on the same
        /// connection and configuration, so callers can inject a different one.
        /// </summary>
        public LogoService(IDbConnection connection,Configuracion configuracion, ILogosRepository logoRepository=null)
        {
            _connection = connection;
            this._configuracion=configuracion;
            _logoRepository = logoRepository ?? new LogoRepository(connection, configuracion);
            _logos = new List<Logos>();
        }

        /// <summary>
        /// Looks up RFCEmpresa first. If it is absent, the model is inserted and the repository's
        /// result is returned. If it is present, update runs instead, 0 is returned, and a false
        /// update raises an exception.
        /// </summary>
        public int add(LogoModel value)
        {
            int respuesta = 0;
            if (value == null)
            {
                throw new ArgumentNullException("Los datos son requeridos");
            }
            if (_logoRepository.findOne(value.RFCEmpresa) == null)
            {
                Logos logo = LogoMapping.MapingModelToEntities(value);
                respuesta = _logoRepository.add(logo);
            }
            else
            {
                var respuestaUpdate=update(value);
                if (!respuestaUpdate)
                {
                    throw new Exception("Error en actualizar el logo.");
                }
            }
            return respuesta;
         
        }

        /// <summary>
        /// Inserts without the RFC lookup that add performs, and returns 0 whatever the repository
        /// reports.
        /// </summary>
        public async Task<int> addAsync(LogoModel value)
        {
            int id = 0;
            if (value == null)
            {
                throw new ArgumentNullException("Las datos son requeridos");
            }
            Logos logo = LogoMapping.MapingModelToEntities(value);
            await _logoRepository.addAsync(logo);
            return id;
        }

        /// <summary>
        /// Filters and counts the set left by the last search, then stores the filtered query back
        /// into _logos, so later calls start from the narrowed set.
        /// </summary>
        public int count(ParametrosBusquedaSQL Value)
        {
            int total = 0;
            if (_logos != null)
            {
                // A null BusquedaAvanzada makes the comparison null > 0, which is false, so the
                // RFCCatalogo branch runs. For example, BusquedaAvanzada "abc" keeps only rows
                // whose upper-cased RFCEmpresa contains "ABC".
                if (Value.BusquedaAvanzada?.Count() > 0)
                {
                    _logos = _logos.Where(x => x.RFCEmpresa.ToUpper().Contains(Value.BusquedaAvanzada == null ? "" : Value.BusquedaAvanzada.ToUpper()));
                }
                else
                {
                    // A null RFCCatalogo becomes Contains(""), which matches every row, so all
                    // stored logos are counted.
                    _logos = _logos.Where(x => x.RFCEmpresa.ToUpper().Contains(Value.RFCCatalogo == null ? "" : Value.RFCCatalogo.ToUpper()));
                }
                 total = _logos.Count();
            }
            return total;
        }

        /// <summary>
        /// Not supported; use count after a search instead.
        /// </summary>
        public Task<int> countWhereAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            throw new NotSupportedException();
        }

        public bool delete(string value)
        {
            return _logoRepository.delete(value);
        }

        public bool deleteAll()
        {
            return _logoRepository.deleteAll();
        }

        public bool deleteByOrigenProcedencia(string origenProcedencia)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Fetches by key and maps the entity to a model.
        /// </summary>
        public LogoModel get(string id)
        {
            Logos logos = _logoRepository.findOne(id);
            return LogoMapping.MapingEntitiesToModel(logos);
        }

        public IEnumerable<LogoModel> getAll()
        {
            IEnumerable<Logos> logos = _logoRepository.findAll();
            return  LogoMapping.MapingIEnumerableEntitiesToModel(logos);
        }

        public async Task<IEnumerable<LogoModel>> getAllAsync()
        {
            IEnumerable<Logos> listaLogos = await _logoRepository.findAllAsync();
            IEnumerable<LogoModel> logos = LogoMapping.MapingIEnumerableEntitiesToModel(listaLogos);
            return logos;
        }

        public IEnumerable<LogoModel> getAllWhere(ParametrosBusquedaSQL ParametrosBusquedaSQL, string orderBy = null)
        {
            string sqlWhere = "";
            IEnumerable<Logos> logos = new List<Logos>();
            // The SQL condition is built only when orderBy is given; otherwise an empty string
            // goes to findWHere.
            if (orderBy != null)
            {
                sqlWhere = SqlCondicionesUtils.convertParametrosBusquedaSQToSqlWhere( ParametrosBusquedaSQL, orderBy);
            }
            _logos = _logoRepository.findWHere(sqlWhere);
           
            if(_logos!=null){
                 // Same in-memory RFC filter as count, applied to the rows returned by the
                 // repository.
                 if (ParametrosBusquedaSQL.BusquedaAvanzada?.Count() > 0)
                {
                    _logos = _logos.Where(x => x.RFCEmpresa.ToUpper().Contains(ParametrosBusquedaSQL.BusquedaAvanzada == null ? "" : ParametrosBusquedaSQL.BusquedaAvanzada.ToUpper()));
                }
                else
                {
                    _logos = _logos.Where(x => x.RFCEmpresa.ToUpper().Contains(ParametrosBusquedaSQL.RFCCatalogo == null ? "" : ParametrosBusquedaSQL.RFCCatalogo.ToUpper()));
                }
                logos = _logos;
                // Only the first 10 filtered rows are returned, and ToArray evaluates the query at
                // this point.
                logos = logos.Skip(0).Take(10).ToArray();
            }

            return LogoMapping.MapingIEnumerableEntitiesToModel(logos);
        }

        public async Task<IEnumerable<LogoModel>> getAllWhereAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL, int desde = 0, int hasta = 10,string orderBy = null)
        {
            string sqlWhere = "";
            IEnumerable<Logos> logos = new List<Logos>();
            if (orderBy != null)
            {
                sqlWhere = SqlCondicionesUtils.convertParametrosBusquedaSQToSqlWhere(ParametrosBusquedaSQL, orderBy);
            }
            // The awaited rows replace _logos before filtering, so a later count works on this
            // result.
            _logos = await _logoRepository.findWHereAsync(sqlWhere);
            
            if(_logos!=null){
                if (ParametrosBusquedaSQL.BusquedaAvanzada?.Count() > 0)
                {
                    _logos = _logos.Where(x => x.RFCEmpresa.ToUpper().Contains(ParametrosBusquedaSQL.BusquedaAvanzada == null ? "" : ParametrosBusquedaSQL.BusquedaAvanzada.ToUpper()));
                }
                else
                {
                    _logos = _logos.Where(x => x.RFCEmpresa.ToUpper().Contains(ParametrosBusquedaSQL.RFCCatalogo == null ? "" : ParametrosBusquedaSQL.RFCCatalogo.ToUpper()));
                }
                // desde is the number of rows skipped and hasta is the number taken, not an end
                // index. For example, desde 20 and hasta 10 return rows 21 to 30, and Reverse then
                // yields them last-first.
                logos = _logos.Skip(desde).Take(hasta).ToArray();
                logos = logos.Reverse();
            }
            return LogoMapping.MapingIEnumerableEntitiesToModel(logos);
        }

        public Task<LogoModel> getAsync(string id)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Maps the model to an entity and returns the repository's success flag; add relies on
        /// this flag.
        /// </summary>
        public bool update(LogoModel value)
        {
            Logos logos = LogoMapping.MapingModelToEntities(value);
            return _logoRepository.update(logos);
        }

        public bool updateBlackListUpdate(LogoModel instance)
        {
            throw new NotSupportedException();
        }

        public Task<bool> updateBlackListUpdateAsync(LogoModel instance)
        {
            throw new NotSupportedException();
        }

        public bool updateByOrigenProcedencia(string origenProcedencia, string origenProcedenciaTodos)
        {
            throw new NotSupportedException();
        }
    }
}
