/*
 * Gives DomicilioFiscal records add, delete, read and update operations over a repository,
 * converting between the DomicilioFiscal entity and DomicilioFiscalModel with one shared
 * AutoMapper mapper. Add and delete work on entities or string keys, reads return models, and
 * update takes a model and maps it back to an entity first. The constructor validates the
 * connection once and keeps it, with the configuration, to build a default repository when none is
 * injected.
 */
using Common.src.Contratos.CRUD;
using AutoMapper;
using Common.src.Entidades;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Negocio.src.Contratos;
using System.Collections.Generic;
using System.Data;

namespace Negocio.src.Servicio
{
    public class DomicilioFiscalService : IMasterService_CFDI<DomicilioFiscal, DomicilioFiscalModel>
    {
        private AccesoDatos.Contratos.IDomicilioFiscalRepository _DomicilioFiscalRepository;
        /// <summary>
        /// Built once for the type and shared by every instance; ReverseMap lets the same
        /// configuration map models back to entities for update.
        /// </summary>
        private static readonly IMapper _mapper = new MapperConfiguration(cfg => cfg.CreateMap<DomicilioFiscal, DomicilioFiscalModel>().ReverseMap()).CreateMapper();
        private readonly Configuracion _configuracion;
        /// <summary>
        /// Holds the validated connection; apart from building the default repository, none of the
        /// methods read it.
        /// </summary>
        private IDbConnection _connection = null;

        public DomicilioFiscalService(IDbConnection connection, Configuracion configuracion, AccesoDatos.Contratos.IDomicilioFiscalRepository DomicilioFiscalRespository = null)
        {
            this._configuracion = configuracion;
            this._connection = ConexionDbUtils.validarConexion(connection);

            // An injected repository takes precedence, in which case the stored connection and
            // configuration are not used by this class.
            this._DomicilioFiscalRepository = DomicilioFiscalRespository == null ? new AccesoDatos.Repositorios.DomicilioFiscalRepository(this._connection , this._configuracion) : DomicilioFiscalRespository;
        }

        public int add(DomicilioFiscal value)
        {
            int id = 0;

            id = this._DomicilioFiscalRepository.add(value);

            return id;
        }

        public bool delete(string Value)
        {
            return this._DomicilioFiscalRepository.delete(Value);
        }

        public bool delete(string uuid, string procedencia)
        {
            return this._DomicilioFiscalRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        public bool deleteByProcedencia(string procedencia)
        {
            return this._DomicilioFiscalRepository.deleteWhereProcedencia(procedencia);
        }

        public bool deleteAll()
        {
            return this._DomicilioFiscalRepository.deleteAll();
        }

        public DomicilioFiscalModel get(string id)
        {
            // Reads the entity through the repository's findOne and returns it mapped to a model;
            // the repository performs the lookup.
            return _mapper.Map<DomicilioFiscalModel>(this._DomicilioFiscalRepository.findOne(id));
        }

        public IEnumerable<DomicilioFiscalModel> getAll()
        {
            // Each entity returned by findAll is mapped to a model, so callers never receive
            // entity objects.
            return _mapper.Map<IEnumerable<DomicilioFiscalModel>>(this._DomicilioFiscalRepository.findAll());
        }

        public bool update(DomicilioFiscalModel value)
        {
            // The model is mapped to a new entity before update, so the repository only sees the
            // fields covered by the mapping.
            return this._DomicilioFiscalRepository.update(_mapper.Map<DomicilioFiscal>(value));
        }
    }
}
