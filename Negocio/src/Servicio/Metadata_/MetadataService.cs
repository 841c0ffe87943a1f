/*
 * Exposes metadata persistence to the business layer by forwarding each call to one repository
 * chosen in the constructor. Mapper extensions convert between the Metadata entity and
 * MetadatosModel on the way in and out. Filtered reads first turn search parameters into a SQL
 * where fragment and then hand that fragment to the repository. Sync and async variants of the
 * same operation share that repository and hold no other state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using AccesoDatos.src.Contratos.Metadata_;
using Common.src.Entidades.Metadatos;
using Common.src.Model.Configuraciones;
using Common.src.Model.Metadata;
using Common.src.Model.Parametros;
using Negocio.src.Contratos.Metadata_;
using Negocio.src.Helpers;
using Negocio.src.Mappers;

namespace Negocio.src.Servicio.Metadata_
{
    public class MetadataService : IMetadataService
    {
        private IMetadataRepository _metadataRepository;

        /// <summary>
        /// The connection is validated before use. A passed repository is used as is; otherwise a
        /// MetadataRepository is built over the validated connection and the configuration, so
        /// tests can pass a substitute.
        /// </summary>
        public MetadataService(IDbConnection connection, Configuracion configuracion, IMetadataRepository? cfdiRelacionadoRepository = null)
        {
            IDbConnection dbConexion = Common.src.Utilerias.ConexionDbUtils.validarConexion(connection);

            _metadataRepository = cfdiRelacionadoRepository ?? new AccesoDatos.src.Repositorios.Metadata.MetadataRepository(dbConexion, configuracion);
        }

        public bool update(MetadatosModel value)
        {
            // Checked before mapping so that a null model fails here, with the parameter name,
            // instead of inside the mapper.
            if (value == null)
                throw new ArgumentNullException(nameof(value));

            Metadata metadata = value.MapingModelToEntities();

            return _metadataRepository.update(metadata);
        }
        public int add(Metadata value)
        {
            int id = 0;

            _metadataRepository.add(value);

            return id;
        }

        public async Task<int> addAsync(Metadata value)
        {
            int id = 0;


            await _metadataRepository.addAsync(value);

            return id;
        }

        /// <summary>
        /// Removes rows by the given key; the two-argument overload below forwards to this same
        /// repository call.
        /// </summary>
        public bool delete(string Value)
        {
            return _metadataRepository.delete(Value);
        }

        /// <summary>
        /// Metadata rows are keyed by uuid alone, so the procedencia does not narrow the delete.
        /// </summary>
        public bool delete(string uuid, string procedencia)
        {
            return _metadataRepository.delete(uuid);
        }

        /// <summary>
        /// The metadata row of the uuid; the procedencia does not narrow the lookup (see delete).
        /// </summary>
        public MetadatosModel getByFirstOrDefault(string uuid, string TipoProcedencia)
        {
            return get(uuid);
        }

        public bool deleteAll()
        {
            return _metadataRepository.deleteAll();
        }

        public MetadatosModel get(string Id)
        {
            Metadata metadata = _metadataRepository.findOne(Id);
            return metadata.MapingEntitiesToModel();
        }

        /// <summary>
        /// Ordering is fixed to ascending; the caller supplies only the procedencia and the search
        /// parameters.
        /// </summary>
        public IEnumerable<MetadatosModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            IEnumerable<Metadata> metadatas = _metadataRepository.findAllProcedenciaFull(procedencia, ParametrosBusquedaSQL, "ASC");
            IEnumerable<MetadatosModel> metadatasModel = metadatas.MapingIEnumerableEntitiesToModel();
            return metadatasModel;
        }

        public IEnumerable<MetadatosModel> getAll()
        {
            IEnumerable<Metadata> metadatas = _metadataRepository.findAll();
            IEnumerable<MetadatosModel> percepcionModels = metadatas.MapingIEnumerableEntitiesToModel();
            return percepcionModels;
        }

        /// <summary>
        /// Counts by loading and mapping every row through getAll, so the cost grows with the whole
        /// table rather than coming from a count query.
        /// </summary>
        public int countMetadata()
        {
            return getAll().Count();
        }
        /// <summary>
        /// The parameters, the order and the desde/hasta bounds (0 and 100 unless given) become one
        /// where fragment that the repository runs. Here orderBy comes before desde, but in
        /// getAllWhereAsync it comes last, so positional callers of the two methods must differ.
        /// </summary>
        public IEnumerable<Metadata> findAllWhere(ParametrosBusquedaSQL ParametrosBusquedaSQL, string? orderBy = null, int desde = 0, int hasta = 100)
        {
            string sqlWhere = "";
            sqlWhere = SqlCondicionesUtils.convertParametrosBusquedaSQToSqlWhere(ParametrosBusquedaSQL, orderBy, desde, hasta);
            IEnumerable<Metadata> metadata = _metadataRepository.findWHere(sqlWhere);
            return metadata;
        }

        public async Task<IEnumerable<Metadata>> getAllWhereAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL, int desde = 0, int hasta = 100, string? orderBy = null)
        {
            string sqlWhere = "";
            sqlWhere = SqlCondicionesUtils.convertParametrosBusquedaSQToSqlWhere(ParametrosBusquedaSQL, orderBy, desde, hasta);
            IEnumerable<Metadata> listaMetadatos = await _metadataRepository.findWHereAsync(sqlWhere);
            return listaMetadatos;
        }

        public bool deleteByProcedencia(string procedencia)
        {
            return _metadataRepository.deleteByProcedencia(procedencia);
        }

        /// <summary>
        /// Searches the list already in memory, not the repository. It returns the first model
        /// whose UUID equals uuid by ordinal, case-sensitive comparison, or null when none matches
        /// or the list is empty.
        /// </summary>
        public MetadatosModel getListWhereFirstOrDefault(IEnumerable<MetadatosModel> metadatos, string uuid)
        {
            MetadatosModel metadata = null;

            metadata = metadatos.Where(metadato => metadato.UUID == uuid).FirstOrDefault();

            return metadata;

        }

        /// <summary>
        /// Status reads and writes come in sync and async pairs that pass the same arguments to the
        /// matching repository call and return its result unchanged.
        /// </summary>
        public async Task<string> getWhereEstatusAsync(string uuid)
        {
            string estatus = await _metadataRepository.findWhereEstatusAsync(uuid);
            return estatus;
        }

        public async Task<bool> updateEstatusAsync(string uuid, string estatus, string cancelable, string estatusCancelacion)
        {
            return await _metadataRepository.updateEstatusAsync(uuid, estatus, cancelable, estatusCancelacion);
        }

        public bool updateEstatus(string uuid, string estatus, string cancelable, string estatusCancelacion)
        {
            bool isUpdate = _metadataRepository.updateEstatus(uuid, estatus, cancelable, estatusCancelacion);
            return isUpdate;
        }

        public string getWhereEstatus(string uuid)
        {
            var estatus = _metadataRepository.findWhereEstatus(uuid);
            return estatus;
        }
    }
}
