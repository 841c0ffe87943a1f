/*
 * Serves part records through one repository, either injected or built from the connection and
 * configuration, and adds no checks of its own. add receives entities unchanged. get, getAll and
 * update convert between Parte and ParteModel with one AutoMapper mapper that all instances share.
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
    /// Part service over its repository; entities are mapped to models on read.
    /// </summary>
    public class ParteService : IMasterService_CFDI<Parte, ParteModel>
    {
        private AccesoDatos.Contratos.IParteRepository _ParteRepository;
        /// <summary>
        /// ReverseMap registers the model-to-entity direction that update uses alongside the
        /// entity-to-model direction that the reads use.
        /// </summary>
        private static readonly IMapper _mapper = new MapperConfiguration(cfg => cfg.CreateMap<Parte, ParteModel>().ReverseMap()).CreateMapper();

        public ParteService(IDbConnection connection, Configuracion configuracion, AccesoDatos.Contratos.IParteRepository ParteRespository = null)
        {
            // The connection is validated only when no repository is injected.
            this._ParteRepository = ParteRespository == null ? new AccesoDatos.Repositorios.ParteRepository(ConexionDbUtils.validarConexion(connection), configuracion) : ParteRespository;
        }

        public int add(Parte value)
        {
            // A null value is passed to the repository unchecked.
            return this._ParteRepository.add(value);
        }

        public bool delete(string uuid)
        {
            return this._ParteRepository.delete(uuid);
        }

        public bool delete(string uuid, string procedencia)
        {
            return this._ParteRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        /// <summary>
        /// Matches on the source alone, so parts from that source are removed across every invoice.
        /// </summary>
        public bool deleteByProcedencia(string procedencia)
        {
            return this._ParteRepository.deleteWhereProcedencia(procedencia);
        }

        public bool deleteAll()
        {
            return this._ParteRepository.deleteAll();
        }

        public ParteModel get(string id)
        {
            return _mapper.Map<ParteModel>(this._ParteRepository.findOne(id));
        }

        public IEnumerable<ParteModel> getAll()
        {
            return _mapper.Map<IEnumerable<ParteModel>>(this._ParteRepository.findAll());
        }

        public bool update(ParteModel value)
        {
            // The model is mapped to a new Parte before the repository call, and the returned flag
            // is the repository's own result.
            return this._ParteRepository.update(_mapper.Map<Parte>(value));
        }
    }
}
