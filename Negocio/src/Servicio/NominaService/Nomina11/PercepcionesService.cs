/*
 * Provides CRUD and query operations for perception groups in payroll 1.1 and delegates the
 * individual perception rows to a second service. A group is read through its repository and
 * mapped to a model. Its IdGuidPercepciones then serves as the key for loading the individual
 * perceptions beneath it. Deletes clear the individual rows before the group rows.
 */
using AccesoDatos.Contratos.Nomina.Nomina11;
using AccesoDatos.Entities.Nomina.Nomina11;
using AccesoDatos.Repositorios.Nomina.Nomina11;
using Common.src.Contractos.CRUD.Add;
using Common.src.Model.Configuraciones;
using Common.src.Model.Nomina._1_1;
using Common.src.Utilerias;
using Negocio.src.Contratos.CRUD;
using Negocio.src.Contratos.CRUD.Find;
using Negocio.src.Contratos.Nomina.Nomina11;
using Negocio.src.Mappers.CFDIApi.Nomina11;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.NominaService.Nomina11
{
    public class PercepcionesService : IPercepcionesService
    {
        private IPercepcionesRepository _percepcionesRepository;
        private IPercepcionService _percepcionService;

        /// <summary>
        /// Any dependency left null is built from the connection passed through
        /// ConexionDbUtils.validarConexion and from the shared configuration.
        /// </summary>
        public PercepcionesService(
            IDbConnection connection,
            Configuracion configuracion,
            IPercepcionesRepository percepcionesRepository = null,
            IPercepcionService percepcionService = null)
        {
            _percepcionesRepository = percepcionesRepository ?? new PercepcionesRepository(ConexionDbUtils.validarConexion(connection), configuracion);
            _percepcionService = percepcionService ?? new PercepcionService(ConexionDbUtils.validarConexion(connection), configuracion);
        }

        /// <summary>
        /// The model is mapped to an entity first, and the repository's result is returned as is.
        /// </summary>
        public bool update(PercepcionesModel value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            var percepciones = value.MapingModelToEntities();
            return _percepcionesRepository.update(percepciones);
        }

        public int add(Percepciones value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            int id = 0;
            _percepcionesRepository.add(value);
            return id;
        }

        public async Task<int> addAsync(Percepciones value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            int id = 0;
            await _percepcionesRepository.addAsync(value);
            return id;
        }

        public bool delete(string Value)
        {
            return _percepcionesRepository.delete(Value);
        }

        public bool delete(string uuid, string procedencia)
        {
            return _percepcionesRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        /// <summary>
        /// Individual perception rows for the origin go first, then the group rows. Only the group
        /// repository's result is returned.
        /// </summary>
        public bool deleteByProcedencia(string procedencia)
        {
            var resul = false;
            resul = _percepcionService.deleteByProcedencia(procedencia);
            resul = _percepcionesRepository.deleteWhereProcedencia(procedencia);
            return resul;
        }

        /// <summary>
        /// Same order as deleteByProcedencia, but across all origins.
        /// </summary>
        public bool deleteAll()
        {
            var resul = false;
            resul = _percepcionService.deleteAll();
            resul = _percepcionesRepository.deleteAll();
            return resul;
        }

        public PercepcionesModel get(string Id)
        {
            var percepciones = _percepcionesRepository.findOne(Id);
            return percepciones.MapingEntitiesToModel();
        }

        public IEnumerable<PercepcionesModel> getAll()
        {
            var percepciones = _percepcionesRepository.findAll();
            return percepciones.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// Despite the name, returns a single group model, or null when mapping yields none;
        /// NominaService assigns it directly to a payroll's Percepciones.
        /// </summary>
        public PercepcionesModel getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(string UUIDRelacion, string UUID, string TipoProcedencia)
        {
            var percepciones = _percepcionesRepository.findByUUIRelacionAndUUIDAndProcedencia(UUIDRelacion, UUID, TipoProcedencia);
            var perceModel = percepciones.MapingEntitiesToModel();
            if(perceModel != null)
            {
                // The group's own GUID is the relation key for its individual perceptions. UUID
                // and origin stay the same as in the outer lookup.
                var uuidRelacion = perceModel.IdGuidPercepciones;
                var listaPercepcion = _percepcionService.getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(uuidRelacion, UUID, TipoProcedencia);
                if (listaPercepcion != null)
                {
                    // The list is copied with ToList only when the service returns one, so a null
                    // result leaves Percepciones as mapped.
                    perceModel.Percepciones = listaPercepcion.ToList();
                }
            }
            return perceModel;
        }

        /// <summary>
        /// Returns the mapped groups for one origin without loading their individual perceptions.
        /// </summary>
        public IEnumerable<PercepcionesModel> getAllProcedenciaCFDI(string procedencia)
        {
            var listaByProcedencia = _percepcionesRepository.findAllProcedencia(procedencia);
            return listaByProcedencia.MapingIEnumerableEntitiesToModel();
        }
    }
}
