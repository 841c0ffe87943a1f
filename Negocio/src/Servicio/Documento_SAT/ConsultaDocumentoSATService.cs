/*
 * Manages SAT document requests: records are mapped from models into entities and saved, fetched,
 * paged, counted and deleted through the repository. The list methods load every stored request
 * and apply the RFC filter and the document-type filter (CSF or OC) in memory. They then sort
 * newest first by FechaSolicitud, cut a page with desde and hasta, and reverse that page. The
 * count methods return the size of the same filtered set, so callers can work out how many pages
 * there are. Each list call overwrites the _consultas field, and several interface members throw
 * NotSupportedException.
 */
using AccesoDatos.src.Contratos.Documento_SAT;
using AccesoDatos.src.Repositorios.Documento_SAT;
using Common.src.Entidades.Documento_SAT;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Model.Documento_SAT;
using Common.src.Model.Parametros;
using Negocio.Contractos;
using Negocio.src.Contratos.CRUD;
using Negocio.src.Contratos.CRUD.Find.GetAsync;
using Negocio.src.Contratos.Catalogos;
using Negocio.src.Contratos.CRUD.Count;
using Negocio.src.Contratos.CRUD.Find.CountAsync;
using Negocio.src.Contratos.Documento_SAT;
using Negocio.src.Mapping.Documento_SAT;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Common.src.Contratos.CRUD.Update;
using Common.src.Contractos.CRUD.Add;


namespace Negocio.src.Servicio.Documento_SAT
{
    public partial class ConsultaDocumentoSATService : IConsultaDocumentoSATService, IMasterService<ConsultaDocumentoSATModel>, IGetAllAsyn<ConsultaDocumentoSATModel>,
        IGetAllWhereAsync<ConsultaDocumentoSATModel>, ICountWhereAsync, IUpdateBlackList<ConsultaDocumentoSATModel>, ICount<ParametrosBusquedaSQL>, IOrigenProcedenciaService,
        IAddAsync<ConsultaDocumentoSATModel>
    {
        /// <summary>
        /// Holds the result of the last list query, so the service is not meant to be shared across
        /// concurrent calls.
        /// </summary>
        readonly IDbConnection _connection;
        /// <summary>
        /// Either supplied by the caller or built in the constructor from the same connection and
        /// configuration.
        /// </summary>
        readonly IConsultaDocumentoSATRepository _consultaDocumentoSATRepository;
        /// <summary>
        /// Shared scratch state: getAllCsfAsync and getAllOcAsync overwrite it on each call, so two
        /// overlapping calls on one instance can read each other's rows.
        /// </summary>
        IEnumerable<ConsultaDocumentoSAT> _consultas;
        readonly Configuracion _configuracion;

        public ConsultaDocumentoSATService(IDbConnection connection, Configuracion configuracion, IConsultaDocumentoSATRepository consultasRepository = null)
        {
            _connection = connection;
            _configuracion = configuracion;
            // A null repository argument, the default, falls back to a concrete repository, which
            // lets a caller inject a substitute instead.
            _consultaDocumentoSATRepository = consultasRepository ?? new ConsultaDocumentoSATRepository(connection, _configuracion);
        }

        // CRUD START
        public int add(ConsultaDocumentoSATModel value)
        {
            int resultado = 0;

            // The argument passed to this constructor becomes the parameter name, not the message.
            if (value == null) { throw new ArgumentNullException("Los datos son requeridos"); }

            // The model is turned into an entity before it reaches the repository, which only
            // works with entities.
            var  consultaDocumentoSAT = ConsultaDocumentoSATMapping.MapingModelToEntities(value);

            // The repository's integer result is returned unchanged.
            resultado = _consultaDocumentoSATRepository.add(consultaDocumentoSAT);

            return resultado;
        }

        /// <summary>
        /// Example: with desde=10 and hasta=5, rows are sorted newest first, the 10 newest are
        /// skipped and the next 5 (11th to 15th newest) are taken, then reversed. hasta is a page
        /// size, not an end index, so the default of 0 gives an empty page. orderBy is not used.
        /// </summary>
        public async Task<IEnumerable<ConsultaDocumentoSATModel>> getAllCsfAsync(ParametrosBusquedaSQL parametrosBusquedaConsulta, int desde = 0, int hasta = 0, string orderBy=null)
        {
            IEnumerable<ConsultaDocumentoSAT> consultas = new List<ConsultaDocumentoSAT>();
            _consultas = await _consultaDocumentoSATRepository.findAllAsync();
            // Any non-null BusquedaAvanzada turns on the RFC filter. A null RFC keeps every row,
            // because Contains("") is true for any non-null string.
            if (parametrosBusquedaConsulta.BusquedaAvanzada != null)
            {
                // RFC matching is a substring test, so RFC "ABC" keeps a row whose RFC is
                // "XABC123".
                _consultas = _consultas.Where(x => parametrosBusquedaConsulta.RFC == null ? x.RFC.Contains("") : x.RFC.Contains(parametrosBusquedaConsulta.RFC)).ToList();
            }
            if (_consultas != null)
            {
                // CN rows only. The x? guard drops null entries instead of throwing.
                List<ConsultaDocumentoSAT> misConsultas = _consultas.Where(x => x?.TipoDocumento == TipoDocumentoSAT.CSF.ToString()).ToList();
                if (misConsultas != null)
                    consultas = (misConsultas.OrderByDescending(x => x.FechaSolicitud).Skip(desde).Take(hasta)).ToArray();

                // Flips the page so the caller gets it oldest first.
                consultas = consultas.Reverse();
            }

            // Entities are mapped back to models only after filtering and paging, so only the page
            // is converted.
            return ConsultaDocumentoSATMapping.MapingIEnumerableEntitiesToModel(consultas);
        }

        /// <summary>
        /// Same paging steps as getAllCsfAsync, applied to OC requests.
        /// </summary>
        public async Task<IEnumerable<ConsultaDocumentoSATModel>> getAllOcAsync(ParametrosBusquedaSQL parametrosBusquedaConsulta, int desde = 0, int hasta = 0, string orderBy = null)
        {
            IEnumerable<ConsultaDocumentoSAT> consultas = new List<ConsultaDocumentoSAT>();
            _consultas = await _consultaDocumentoSATRepository.findAllAsync();
            // Here the filter is skipped only when BusquedaAvanzada is empty; a null value still
            // applies it, unlike getAllCsfAsync.
            if (parametrosBusquedaConsulta.BusquedaAvanzada != "")
            {
                // The RFC filter runs whenever BusquedaAvanzada is anything other than exactly "",
                // and that includes null.
                _consultas = _consultas.Where(x => parametrosBusquedaConsulta.RFC == null ? x.RFC.Contains("") : x.RFC.Contains(parametrosBusquedaConsulta.RFC)).ToList();
            }
            if (_consultas != null)
            {
                // Keeps only OC rows, comparing against the enum name as a string.
                List<ConsultaDocumentoSAT> misConsultas = _consultas.Where(x => x?.TipoDocumento == TipoDocumentoSAT.OC.ToString()).ToList();
                if (misConsultas != null)
                    consultas = (misConsultas.OrderByDescending(x => x.FechaSolicitud).Skip(desde).Take(hasta)).ToArray();

                // The page was taken newest first, so reversing it puts the oldest of those rows
                // first.
                consultas = consultas.Reverse();
            }

            return ConsultaDocumentoSATMapping.MapingIEnumerableEntitiesToModel(consultas);
        }

        /// <summary>
        /// Delegates removal of a single request by its id and passes on the repository's success
        /// flag.
        /// </summary>
        public bool delete(string idConsulta)
        {
             return _consultaDocumentoSATRepository.delete(idConsulta);
        }

        /// <summary>
        /// Removes every request of every type, unlike deleteAllCSF and deleteAllOC.
        /// </summary>
        public bool deleteAll()
        {
            return _consultaDocumentoSATRepository.deleteAll();
        }

        /// <summary>
        /// add runs synchronously and its result is wrapped in a completed task, so a null value
        /// throws at the call itself and does not surface through the returned task.
        /// </summary>
        public Task<int> addAsync(ConsultaDocumentoSATModel value)
        {
            return Task.FromResult(add(value));
        }

        /// <summary>
        /// The entity found by id is mapped to a model before it is returned.
        /// </summary>
        public ConsultaDocumentoSATModel get(string id)
        {
            return ConsultaDocumentoSATMapping.MapingEntitiesToModel(_consultaDocumentoSATRepository.findOne(id));
        }

        public IEnumerable<ConsultaDocumentoSATModel> getAll()
        {
            // Unlike the paged methods, this returns every request of every type, unfiltered.
            return ConsultaDocumentoSATMapping.MapingIEnumerableEntitiesToModel(_consultaDocumentoSATRepository.findAll());
        }

        public async Task<IEnumerable<ConsultaDocumentoSATModel>> getAllAsync()
        {
            return ConsultaDocumentoSATMapping.MapingIEnumerableEntitiesToModel(await _consultaDocumentoSATRepository.findAllAsync());
        }

        public bool update(ConsultaDocumentoSATModel value)
        {
            // Stored requests cannot be edited through this service.
            throw new NotSupportedException();
        }

        public Task<IEnumerable<ConsultaDocumentoSATModel>> getAllWhereAsync(ParametrosBusquedaSQL parametrosBusquedaSQL, int desde = 0, int hasta = 100, string orderBy = null)
        {
            // Generic filtered paging is not offered; getAllCsfAsync and getAllOcAsync serve that
            // role for each document type.
            throw new NotSupportedException();
        }

        public Task<int> countWhereAsync(ParametrosBusquedaSQL parametrosBusquedaSQL)
        {
            // Generic counting is not offered; countCsf and countOc serve that role.
            throw new NotSupportedException();
        }

        public int count(ParametrosBusquedaSQL value)
        {
            throw new NotSupportedException();
        }

        public bool updateBlackListUpdate(ConsultaDocumentoSATModel instance)
        {
            throw new NotSupportedException();
        }

        public bool deleteByOrigenProcedencia(string origenProcedencia)
        {
            // Operations keyed on OrigenProcedencia are not supported here.
            throw new NotSupportedException();
        }

        public bool updateByOrigenProcedencia(string origenProcedencia, string origenProcedenciaTodos)
        {
            throw new NotSupportedException();
        }
        // CRUD END

        public async Task<int> countCsf(ParametrosBusquedaSQL parametrosBusquedaConsulta = null, int hasta = 0, int desde = 0, string orderBy = null)
        {
            var total = 0;
            List<ConsultaDocumentoSAT> lista = new List<ConsultaDocumentoSAT>();

            // Loads every request synchronously and keeps only CN. A null
            // parametrosBusquedaConsulta, the default, counts them all, as an empty search does.
            List<ConsultaDocumentoSAT> misMiLista= _consultaDocumentoSATRepository.findAll().ToList();
            // Uses the same CSF type test as getAllCsfAsync, so the count covers the same kind of
            // rows.
            lista = misMiLista.Where(x => x?.TipoDocumento == TipoDocumentoSAT.CSF.ToString()).ToList();


            // The RFC filter applies when BusquedaAvanzada is null as well as when it has text;
            // getAllCsfAsync skips it when BusquedaAvanzada is null, so a null value can give a
            // count that differs from the pages.
            if (parametrosBusquedaConsulta != null && parametrosBusquedaConsulta.BusquedaAvanzada != "")
            {
                // Same substring match as the list methods; a null RFC leaves every CSF row in the
                // count.
                lista = lista.Where(x => parametrosBusquedaConsulta.RFC == null ? x.RFC.Contains("") : x.RFC.Contains(parametrosBusquedaConsulta.RFC)).ToList();
                 total =  lista.Count();
            }
            else
            {

                 // With no advanced search, the repository is read a second time and the same CN
                 // count is recomputed, so the result matches the earlier list.
                 var miTotal = await _consultaDocumentoSATRepository.findAllAsync();
                 var misConsultas = miTotal.Where(x => x?.TipoDocumento == TipoDocumentoSAT.CSF.ToString()).ToList();
                 lista = misConsultas.ToList();

                 total = lista.Count();
            }
            // hasta, desde and orderBy are ignored; this is the full filtered count, meant to size
            // the pages of getAllCsfAsync.
            return total;
        }

        /// <summary>
        /// Note that hasta comes before desde here, the reverse of the order in the list methods;
        /// both are ignored.
        /// </summary>
        public async Task<int> countOc(ParametrosBusquedaSQL parametrosBusquedaConsulta = null, int hasta = 0, int desde = 0, string orderBy = null)
        {
            var total = 0;
            List<ConsultaDocumentoSAT> lista = new List<ConsultaDocumentoSAT>();
            // Same rules as countCsf, applied to OC requests.
            List<ConsultaDocumentoSAT> misMiLista = _consultaDocumentoSATRepository.findAll().ToList();
            lista = misMiLista.Where(x => x?.TipoDocumento == TipoDocumentoSAT.OC.ToString()).ToList();

             // This uses the same condition as getAllOcAsync, so with the same parameters the
             // count lines up with the rows that method pages through.
             if (parametrosBusquedaConsulta != null && parametrosBusquedaConsulta.BusquedaAvanzada != "")
            {
                lista = lista.Where(x => parametrosBusquedaConsulta.RFC == null ? x.RFC.Contains("") : x.RFC.Contains(parametrosBusquedaConsulta.RFC)).ToList();
                 total =  lista.Count();
            }
            else
            {
                 // The repository is read again asynchronously, and the OC filter is applied anew
                 // to that fresh result.
                 var miTotal = await _consultaDocumentoSATRepository.findAllAsync();
                 var misConsultas = miTotal.Where(x => x?.TipoDocumento == TipoDocumentoSAT.OC.ToString()).ToList();
                 lista = misConsultas.ToList();
                 total = lista.Count();
            }
            return total;
        }

        public bool deleteAllCSF()
        {
               // Removes only CN-type requests, unlike deleteAll.
               return _consultaDocumentoSATRepository.deleteAllCSF(TipoDocumentoSAT.CSF.ToString());
        }
                    public bool deleteAllOC()
        {
               // Removes only OC-type requests, leaving CSF requests in place.
               return _consultaDocumentoSATRepository.deleteAllOC(TipoDocumentoSAT.OC.ToString());
        }

    }

}
