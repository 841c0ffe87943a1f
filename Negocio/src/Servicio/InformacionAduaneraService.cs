/*
 * Gives access to customs information records through one repository, which is either injected or
 * built in the constructor from the connection and configuration. add and the deletes pass the
 * entity or keys straight through. get, getAll and update convert between InformacionAduanera and
 * InformacionAduaneraModel with one AutoMapper mapper that every instance shares. The repository
 * and the mapper are the only state, so the methods can be called in any order.
 */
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
    /// <summary>
    /// Customs information service over its repository; entities are mapped to models on read.
    /// </summary>
    public class InformacionAduaneraService : IMasterService_CFDI<InformacionAduanera, InformacionAduaneraModel>
    {
        private AccesoDatos.Contratos.IInformacionAduaneraRepository _InformacionAduaneraRepository;
        /// <summary>
        /// Built once for the type. ReverseMap adds the model-to-entity direction that update needs
        /// to the entity-to-model direction that the reads use.
        /// </summary>
        private static readonly IMapper _mapper = new MapperConfiguration(cfg => cfg.CreateMap<InformacionAduanera, InformacionAduaneraModel>().ReverseMap()).CreateMapper();

        public InformacionAduaneraService(IDbConnection connection, Configuracion configuracion, AccesoDatos.Contratos.IInformacionAduaneraRepository InformacionAduaneraRespository = null)
        {
            // The connection is validated only when no repository is injected.
            this._InformacionAduaneraRepository = InformacionAduaneraRespository == null ? new AccesoDatos.Repositorios.InformacionAduaneraRepository(ConexionDbUtils.validarConexion(connection), configuracion) : InformacionAduaneraRespository;
        }

        /// <summary>
        /// Takes the entity, not the model, so no mapping happens here. The id is whatever the
        /// repository returns.
        /// </summary>
        public int add(InformacionAduanera value)
        {
            return this._InformacionAduaneraRepository.add(value);
        }

        public bool delete(string uuid)
        {
            return this._InformacionAduaneraRepository.delete(uuid);
        }

        /// <summary>
        /// Narrower than deleteByProcedencia, since only records that match both the invoice UUID
        /// and the source are removed.
        /// </summary>
        public bool delete(string uuid, string procedencia)
        {
            return this._InformacionAduaneraRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        public bool deleteByProcedencia(string procedencia)
        {
            return this._InformacionAduaneraRepository.deleteWhereProcedencia(procedencia);
        }

        public bool deleteAll()
        {
            return this._InformacionAduaneraRepository.deleteAll();
        }

        public InformacionAduaneraModel get(string id)
        {
            return _mapper.Map<InformacionAduaneraModel>(this._InformacionAduaneraRepository.findOne(id));
        }

        public IEnumerable<InformacionAduaneraModel> getAll()
        {
            return _mapper.Map<IEnumerable<InformacionAduaneraModel>>(this._InformacionAduaneraRepository.findAll());
        }

        public bool update(InformacionAduaneraModel value)
        {
            // The model is mapped to a new entity before the repository call, and the returned
            // flag is the repository's own result.
            return this._InformacionAduaneraRepository.update(_mapper.Map<InformacionAduanera>(value));
        }
    }
}
