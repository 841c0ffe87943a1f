/*
 * Manages parcial construccion records through its own repository and also holds an
 * IParcialConstruccionInmuebleService for the related property rows. Inserts, single-record
 * deletes, reads and updates go only to the construction repository. Entities are mapped to
 * ParcialConstruccionModel on the way out, and the model is mapped back to an entity on update.
 * The bulk deletes, deleteAll and deleteByProcedencia, first clear the property rows through the
 * inmueble service and then the construction rows, in that order. A getListWhereFirstOrDefault
 * overload searches an already-loaded list by UUID and procedencia without querying.
 */
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades.Parciales_Constrsuccion;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parcial_Construccion;
using Common.src.Utilerias;
using Negocio.src.Contratos;
using Negocio.src.Contratos.Parcial_Construccion;
using Negocio.src.Mapping.CFDIApi.Parcial_Construccion;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.CFDI.Parcial_Construccion
{
    public class ParcialConstruccionService : IParcialConstruccionService
    {
        /// <summary>
        /// Assigned once in the constructor; every method except the in-memory search goes through
        /// it.
        /// </summary>
        private AccesoDatos.src.Contratos.Parcial_Construccion.IParcialConstruccionRepository _parcialConstruccionRepository;
        /// <summary>
        /// Used only by the two bulk deletes, which clear property rows before construction rows.
        /// </summary>
        private IParcialConstruccionInmuebleService _inmuebleService;

        public ParcialConstruccionService(
            System.Data.IDbConnection connection,
            Configuracion configuracion,
            AccesoDatos.src.Contratos.Parcial_Construccion.IParcialConstruccionRepository ParcialesConstruccionRepository = null,
            IParcialConstruccionService ParcialConstruccionService = null,
            IParcialConstruccionInmuebleService inmuebleService = null)
        {
            // An injected repository takes precedence; otherwise one is built from the validated
            // connection and the configuration.
            _parcialConstruccionRepository = ParcialesConstruccionRepository ?? new AccesoDatos.src.Repositorios.Parcial_Construccion.ParcialConstruccionRepository(ConexionDbUtils.validarConexion(connection), configuracion);
            // When no service is injected, the default is given a null repository, so it creates
            // its own repository on the same connection.
            _inmuebleService = inmuebleService ?? new ParcialConstruccionInmuebleService(ConexionDbUtils.validarConexion(connection), configuracion, null, null);// Se debe inicializar para borra parcial construccion.
        }

        #region Servicios
        public int add(ParcialConstruccion value)
        {
            int Id = 0;

            // The parameter is already typed ParcialConstruccion, so only null fails this test;
            // null returns 0.
            if (value is ParcialConstruccion)
            {
                Id = _parcialConstruccionRepository.add(value);
            }

            return Id;
        }

        public async Task<int> addAsync(ParcialConstruccion value)
        {
            int Id = 0;

            if (value is ParcialConstruccion)
            {
                Id = await _parcialConstruccionRepository.addAsync(value);
            }

            return Id;
        }

        public bool delete(string uuid, string procedencia)
        {
            // Only construction rows are deleted here; the inmueble service is not called, so
            // property rows are untouched.
            return _parcialConstruccionRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        public bool delete(string uuid)
        {
            return _parcialConstruccionRepository.delete(uuid);
        }

        public bool deleteAll()
        {
            bool exito = false;
            // Property rows are cleared first. This result is overwritten on the next line, so the
            // method returns only the construction repository's result.
            exito = _inmuebleService.deleteAll();
            exito = _parcialConstruccionRepository.deleteAll();
            return exito;
        }

        public bool deleteByProcedencia(string procedencia)
        {
            bool exito = false;
            // Same order as deleteAll, using the same procedencia for both calls; only the
            // construction repository's result is returned.
            exito = _inmuebleService.deleteByProcedencia(procedencia);
            exito = _parcialConstruccionRepository.deleteWhereProcedencia(procedencia);
            return exito;
        }

        public IEnumerable<ParcialConstruccionModel> findAll()
        {
            var entity = _parcialConstruccionRepository.findAll();
            return entity.MapingIEnumerableEntitiesToModel();
        }

        public ParcialConstruccionModel findOne(string UUIDs)
        {
            // findOne and get both pass the key to the repository's findOne and map the entity
            // found.
            var entity = _parcialConstruccionRepository.findOne(UUIDs);
            return entity.MapingEntitiesToModel();
        }

        public ParcialConstruccionModel get(string id)
        {
            var entity = _parcialConstruccionRepository.findOne(id);
            return entity.MapingEntitiesToModel();
        }

        public IEnumerable<ParcialConstruccionModel> getAll()
        {
            var entity = _parcialConstruccionRepository.findAll();
            return entity.MapingIEnumerableEntitiesToModel();
        }

        public IEnumerable<ParcialConstruccionModel> getAllProcedenciaCFDI(string procedencia)
        {
            var entity = _parcialConstruccionRepository.findAllProcedencia(procedencia);
            return entity.MapingIEnumerableEntitiesToModel();
        }

        public ParcialConstruccionModel getListByUUIDAndProcedenciaCFDI(string uuid, string procedencia)
        {
            var entity = _parcialConstruccionRepository.findAnByUUIDAndProcedencia(uuid, procedencia);
            return entity.MapingEntitiesToModel();
        }

        public ParcialConstruccionModel getListWhereFirstOrDefault(IEnumerable<ParcialConstruccionModel> ListaPacialConstruccion, string uuid, string TipoProcedencia)
        {
            ParcialConstruccionModel ParcialConstruccion = null;
            // Both UUID and Procedencia must match exactly. The lazy query is evaluated at
            // FirstOrDefault, which returns the first match or null.
            var ParcialConstruccioneslist = ListaPacialConstruccion.Where(ParcialCFDI => ParcialCFDI.UUID == uuid && TipoProcedencia == ParcialCFDI.Procedencia);

            if (ParcialConstruccioneslist != null)
            {
                ParcialConstruccion = ParcialConstruccioneslist.FirstOrDefault();
                ParcialConstruccioneslist = null;

            }
            return ParcialConstruccion;
        }

        public bool update(ParcialConstruccionModel value)
        {
            // The model is converted to an entity first, and the repository decides the bool that
            // is returned.
            var ParcialConstrucion = value.MapingModelToEntities();
            return _parcialConstruccionRepository.update(ParcialConstrucion);
        }
        #endregion
    }
}
