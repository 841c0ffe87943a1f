/*
 * Offers create, read, update and delete operations over AccionTitulo records, and hands all
 * storage to an accion/título repository. Incoming models are mapped to entities before an update,
 * and entities read back are mapped to AccionTituloModel through the mapper extension methods.
 * Adds take entities directly. Deletes can target one key, a uuid with procedencia, a whole
 * procedencia, or every row.
 */
using AccesoDatos.Contratos.Nomina.Nomina12;
using AccesoDatos.Entities.Nomina.Nomina12;
using AccesoDatos.Repositorios.Nomina.Nomina12;
using AutoMapper;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Nomina._1_2;
using Common.src.Model.Parametros;
using Common.src.Utilerias;
using Negocio.src.Contratos.Nomina.Nomina12;
using Negocio.src.Mappers.CFDIApi.Nomina12;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.Servicio.NominaService.Nomina12
{
    public class AccionesOTitulosService : IAccionesOTitulosService
    {
        /// <summary>
        /// Set once in the constructor, and every operation goes through it, so passing a
        /// substitute repository redirects all reads and writes.
        /// </summary>
        private IAccionesOTitulosRepository _accionesOTitulosRepository;

        /// <summary>
        /// An injected repository takes precedence; only when it is null is a default built on the
        /// connection returned by ConexionDbUtils.validarConexion plus the configuration, so the
        /// connection is not touched at all when a repository is supplied.
        /// </summary>
        public AccionesOTitulosService(IDbConnection connection, Configuracion configuracion, IAccionesOTitulosRepository accionesOTitulosRepository = null)
        {
            _accionesOTitulosRepository = accionesOTitulosRepository ?? new AccionesOTitulosRepository(ConexionDbUtils.validarConexion(connection), configuracion);
        }

        public bool update(AccionTituloModel value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));

            

            // The repository works on entities, so the model is mapped first; the repository's
            // boolean result is returned unchanged.
            var percepciones = value.MapingModelToEntities();

            return _accionesOTitulosRepository.update(percepciones);

        }

        /// <summary>
        /// Throws on null; returns the repository's result: 1 when the row was stored, 0 on a logged failure.
        /// </summary>
        public int add(AccionTitulo value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            int id = 0;

        
            
                id = Convert.ToInt32(_accionesOTitulosRepository.add(value));

            


            return id;
        }
        /// <summary>
        /// Throws on null; awaits the insert and returns the repository's result (1 stored, 0 failed).
        /// </summary>
        public async Task<int> addAsync(AccionTitulo value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            int id = 0;

            
                id = Convert.ToInt32(await _accionesOTitulosRepository.addAsync(value));

            


            return id;
        }

        /// <summary>
        /// Removes rows matching both uuid and procedencia through a single repository call.
        /// </summary>
        public bool delete(string uuid, string procedencia)
        {
            return _accionesOTitulosRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        public bool delete(string Value)
        {
            return _accionesOTitulosRepository.delete(Value);
        }

        public bool deleteByProcedencia(string procedencia)
        {
         

            return _accionesOTitulosRepository.deleteWhereProcedencia(procedencia);
        }

        public bool deleteAll()
        {
     
            return _accionesOTitulosRepository.deleteAll();
        }

        public AccionTituloModel get(string Id)
        {
            // The entity found by Id is mapped to the model shape callers use.
            var percepciones = _accionesOTitulosRepository.findOne(Id);

            return percepciones.MapingEntitiesToModel();
        }

        public IEnumerable<AccionTituloModel> getAll()
        {
            var percepciones = _accionesOTitulosRepository.findAll();

            return percepciones.MapingIEnumerableEntitiesToModel();
        }
      
        public AccionTituloModel getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(string UUIDRelacion, string UUID, string TipoProcedencia)
        {
            // Matches on all three keys at once: the parent relation UUIDRelacion, the record's
            // own UUID and the procedencia.
            var percepciones = _accionesOTitulosRepository.findByUUIRelacionAndUUIDAndProcedencia(UUIDRelacion,UUID,TipoProcedencia);

           return percepciones.MapingEntitiesToModel();

        }
        public IEnumerable<AccionTituloModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            // The sort direction is fixed to ascending and passed along with the caller's search
            // parameters, so callers cannot reverse the order.
            var OtrosPagos = _accionesOTitulosRepository.findAllProcedenciaFull(procedencia, ParametrosBusquedaSQL, "ASC");

            return OtrosPagos.MapingIEnumerableEntitiesToModel();
        }
    }
}
