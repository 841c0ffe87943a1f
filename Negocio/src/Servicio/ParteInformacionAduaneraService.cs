/*
 * Serves the records that link a part to its customs information, handing every call to one
 * repository. That repository is either injected or built in the constructor from the connection
 * and configuration. Inserts and deletes pass the entity or the keys straight through. get, getAll
 * and update run through one AutoMapper mapper that converts between ParteInformacionAduanera and
 * ParteInformacionAduaneraModel in both directions. The repository and the mapper are the only
 * state, so the methods need no call order.
 */
using Common.src.Contractos.CRUD.Add;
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
    /// Service for the link between a part and its customs information, over its repository.
    /// </summary>
    public class ParteInformacionAduaneraService : IMasterService_CFDI<ParteInformacionAduanera, ParteInformacionAduaneraModel>
    {
        private AccesoDatos.Contratos.IParte_InformacionAduaneraRepository _Parte_InformacionAduaneraRepository;
        /// <summary>
        /// Static, so the map is configured once and every instance shares it. ReverseMap provides
        /// the model-to-entity direction that update uses.
        /// </summary>
        private static readonly IMapper _mapper = new MapperConfiguration(cfg => cfg.CreateMap<ParteInformacionAduanera, ParteInformacionAduaneraModel>().ReverseMap()).CreateMapper();

        public ParteInformacionAduaneraService(IDbConnection connection, Configuracion configuracion, AccesoDatos.Contratos.IParte_InformacionAduaneraRepository Parte_InformacionAduaneraRespository = null)
        {
            // The connection is validated only when no repository is injected.
            this._Parte_InformacionAduaneraRepository = Parte_InformacionAduaneraRespository == null ? new AccesoDatos.Repositorios.Parte_InformacionAduaneraRepository(ConexionDbUtils.validarConexion(connection), configuracion) : Parte_InformacionAduaneraRespository;
        }

        public int add(ParteInformacionAduanera value)
        {
            // A null value is passed to the repository unchecked; the id comes from the
            // repository.
            return this._Parte_InformacionAduaneraRepository.add(value);
        }


        public bool delete(string uuid)
        {
            return this._Parte_InformacionAduaneraRepository.delete(uuid);
        }

        /// <summary>
        /// Removes only the links that match both the invoice UUID and the source.
        /// deleteByProcedencia, by contrast, matches on the source alone.
        /// </summary>
        public bool delete(string uuid, string procedencia)
        {
            return this._Parte_InformacionAduaneraRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        public bool deleteByProcedencia(string procedencia)
        {
            return this._Parte_InformacionAduaneraRepository.deleteWhereProcedencia(procedencia);
        }

        public bool deleteAll()
        {
            return this._Parte_InformacionAduaneraRepository.deleteAll();
        }

        public ParteInformacionAduaneraModel get(string id)
        {
            return _mapper.Map<ParteInformacionAduaneraModel>(this._Parte_InformacionAduaneraRepository.findOne(id));
        }

        /// <summary>
        /// Each entity in the repository's sequence is mapped to a model with the same
        /// configuration that get uses.
        /// </summary>
        public IEnumerable<ParteInformacionAduaneraModel> getAll()
        {
            return _mapper.Map<IEnumerable<ParteInformacionAduaneraModel>>(this._Parte_InformacionAduaneraRepository.findAll());
        }

        /// <summary>
        /// The model is first mapped to a new entity. The result is whatever the repository reports
        /// for that entity.
        /// </summary>
        public bool update(ParteInformacionAduaneraModel value)
        {
            return this._Parte_InformacionAduaneraRepository.update(_mapper.Map<ParteInformacionAduanera>(value));
        }
    }
}
