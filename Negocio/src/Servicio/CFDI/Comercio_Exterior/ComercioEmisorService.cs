/*
 * A business-layer service for ComercioEmisores records that passes each call to a repository and
 * converts between entity and model types through mapping extension methods. Reads map repository
 * entities to ComercioEmisorModel, and update maps the model back to an entity before handing it
 * to the repository. Deletes can target one uuid, a uuid within a procedencia, every record of a
 * procedencia, or all records, and each returns the repository's boolean unchanged.
 */
namespace Negocio.src.Servicio.CFDI.Comercio_Exterior
{
    using System;
    using System.Data;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using System.ComponentModel.DataAnnotations;
    using Common.src.Entidades.Comercio_Exterior;
    using Common.src.Model.Configuraciones;
    using Common.src.Model.Comercio_Exterior;
    using Common.src.Utilerias;
    using Negocio.src.Contratos.Comercio_Exterior;
    using Negocio.src.Mapping.CFDIApi.Comercio_Exterior;
    using AccesoDatos.src.Contratos.Comercio_Exterior;
    using AccesoDatos.src.Repositorios.Comercio_Exterior;

    public class ComercioEmisorService : IComercioEmisorService
    {
        private IDbConnection _connection;
        private IComercioEmisorRepository _comercioEmisorRepository;

        /// <summary>
        /// The repository parameter is optional so one can be injected; when it is null, a
        /// ComercioEmisorRepository is built from the same connection and configuracion.
        /// </summary>
        public ComercioEmisorService(IDbConnection connection, Configuracion configuracion, IComercioEmisorRepository comercioEmisorRepository = null)
        {
            _comercioEmisorRepository = comercioEmisorRepository ?? new ComercioEmisorRepository(connection, configuracion);
        } //Constructor

        #region Metodos_CFDI
        public int add(ComercioEmisores value)
        {
            // A null value throws ArgumentNullException before the repository is reached.
            if (value == null) throw new ArgumentNullException(nameof(value));

            int id = 0;
            _comercioEmisorRepository.add(value);

            return id;
        } //add

        public async Task<int> addAsync(ComercioEmisores value)
        {
            // Same null guard as add, raised before anything is awaited, so the exception surfaces
            // through the returned task.
            if (value == null) throw new ArgumentNullException(nameof(value));

            int id = 0;
            await _comercioEmisorRepository.addAsync(value);

            return id;
        } //addAsync

        /// <summary>
        /// Narrows the deletion to the uuid within one procedencia, unlike the single-argument
        /// overload below, which deletes by uuid alone.
        /// </summary>
        public bool delete(string uuid, string procedencia)
        {
            return _comercioEmisorRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        } //delete

        public bool delete(string uuid)
        {
            return _comercioEmisorRepository.delete(uuid);
        } //delete

        public bool deleteAll()
        {
            return _comercioEmisorRepository.deleteAll();
        } //deleteAll

        public bool deleteByProcedencia(string procedencia)
        {
            return _comercioEmisorRepository.deleteWhereProcedencia(procedencia);
        } //deleteByProcedencia

        public ComercioEmisorModel get(string uuid)
        {
            var comercioEmisores = _comercioEmisorRepository.findOne(uuid);
            // The result of findOne goes straight into the mapper with no check here, so what
            // happens when nothing matches depends on findOne and MapingEntitiesToModel.
            var model = comercioEmisores.MapingEntitiesToModel();

            return model;
        } //get

        public IEnumerable<ComercioEmisorModel> getAll()
        {
            var enumComercioimsores = _comercioEmisorRepository.findAll();
            var enumComercioEmisoresModel = enumComercioimsores.MapingIEnumerableEntitiesToModel();
            return enumComercioEmisoresModel;
        } //getAll

        public IEnumerable<ComercioEmisorModel> getAllProcedenciaCFDI(string procedencia)
        {
            // The repository filters by procedencia, and each returned entity is then mapped to a
            // model.
            var enumComercioimsores = _comercioEmisorRepository.findAllProcedencia(procedencia);
            var enumComercioEmisoresModel = enumComercioimsores.MapingIEnumerableEntitiesToModel();
            return enumComercioEmisoresModel;
        } //getAllProcedenciaCFDI

        public bool update(ComercioEmisorModel value)
        {
            var comercioEmisores = value.MapingModelToEntities();
            return _comercioEmisorRepository.update(comercioEmisores);
        } //update
        #endregion
    } //ComercioEmisorService
} //ComercioExterior
