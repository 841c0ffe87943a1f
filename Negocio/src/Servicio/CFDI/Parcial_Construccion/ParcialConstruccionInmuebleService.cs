/*
 * Manages partial-construction property records (ParcialConstruccionInmueble) through one
 * repository, supporting inserts, deletes by key, by procedencia or of everything, and updates.
 * Reads come back from the repository as entities and are converted to
 * ParcialConstruccionInmuebleModel by mapping extensions. The getListWhereFirstOrDefault overloads
 * search in memory instead: one loads every row through getAll and filters, and the others filter
 * a list the caller already holds, so repeated searches of that list need no further query.
 * ParcialConstruccionService builds this service when none is injected and relies on its deleteAll
 * and deleteByProcedencia.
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
    public class ParcialConstruccionInmuebleService : IParcialConstruccionInmuebleService
    {
        /// <summary>
        /// Assigned once in the constructor and shared by every repository-backed method.
        /// </summary>
        private AccesoDatos.src.Contratos.Parcial_Construccion.IParcialConstruccionInmuebleRepository _parcialConstruccionInmuebleRepository;

        public ParcialConstruccionInmuebleService(
            System.Data.IDbConnection connection,
            Configuracion configuracion,
            AccesoDatos.src.Contratos.Parcial_Construccion.IParcialConstruccionInmuebleRepository ParcialesConstruccionRepository = null,
            IParcialConstruccionInmuebleService ParcialConstruccionInmuebleService = null)
        {
            // An injected repository takes precedence; otherwise a concrete one is created from
            // the connection after validarConexion, together with the configuration.
            _parcialConstruccionInmuebleRepository = ParcialesConstruccionRepository ?? new AccesoDatos.src.Repositorios.Parcial_Construccion.ParcialConstruccionInmuebleRepository(ConexionDbUtils.validarConexion(connection), configuracion);
        }

        #region Servicios
        public int add(ParcialConstruccionInmueble value)
        {
            int Id = 0;

            // The parameter type already matches, so this is a null check: null returns 0 and
            // nothing is inserted.
            if (value is ParcialConstruccionInmueble)
            {
                Id = _parcialConstruccionInmuebleRepository.add(value);
            }

            return Id;
        }

        public async Task<int> addAsync(ParcialConstruccionInmueble value)
        {
            int Id = 0;

            // Same null rule as add: a null value returns 0 without awaiting the repository.
            if (value is ParcialConstruccionInmueble)
            {
                Id = await _parcialConstruccionInmuebleRepository.addAsync(value);
            }

            return Id;
        }

        public bool delete(string uuid, string procedencia)
        {
            // Only rows matching both uuid and procedencia are removed, unlike the single-key
            // overload below.
            return _parcialConstruccionInmuebleRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        public bool delete(string uuid)
        {
            return _parcialConstruccionInmuebleRepository.delete(uuid);
        }

        public bool deleteAll()
        {
            return _parcialConstruccionInmuebleRepository.deleteAll();
        }

        public bool deleteByProcedencia(string procedencia)
        {
            // Deletes every row with this procedencia; ParcialConstruccionService calls this
            // before deleting its own rows with the same procedencia.
            return _parcialConstruccionInmuebleRepository.deleteWhereProcedencia(procedencia);
        }

        public ParcialConstruccionInmuebleModel get(string id)
        {
            var entity = _parcialConstruccionInmuebleRepository.findOne(id);
            return entity.MapingEntitiesToModel();
        }

        public ParcialConstruccionInmuebleModel getListWhereFirstOrDefault(string uuid)
        {
            ParcialConstruccionInmuebleModel listaParcial_Construccion_Inmueble = null;
            // Loads and maps every row through getAll, then scans in memory using exact,
            // case-sensitive string equality. The first match in the order the repository returns
            // wins, otherwise null. For example, rows with UUID "A", "B", "A" and uuid "A" return
            // the first row.
            listaParcial_Construccion_Inmueble = getAll().Where(InmuebleCFDI => InmuebleCFDI.UUID == uuid).FirstOrDefault();
            return listaParcial_Construccion_Inmueble;
        }

        public IEnumerable<ParcialConstruccionInmuebleModel> getAll()
        {
            var entity = _parcialConstruccionInmuebleRepository.findAll();
            return entity.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// obtiene todos los Parcial Construccion Inmueble con base en una procedencia
        /// </summary>
        /// <param name="procedencia"></param>
        /// <returns></returns>
        public IEnumerable<ParcialConstruccionInmuebleModel> getAllProcedenciaCFDI(string procedencia)
        {
            // Filtering by procedencia happens in the repository query, unlike the in-memory
            // overloads.
            var entity = _parcialConstruccionInmuebleRepository.findAllProcedencia(procedencia);
            return entity.MapingIEnumerableEntitiesToModel();
        }

        public ParcialConstruccionInmuebleModel getListByUUIDAndProcedenciaCFDI(string uuid, string procedencia)
        {
            // The repository returns a single entity for the uuid and procedencia pair, which is
            // mapped to one model.
            var entity = _parcialConstruccionInmuebleRepository.findAnByUUIDAndProcedencia(uuid, procedencia);
            return entity.MapingEntitiesToModel();
        }

        /// <summary>
        /// Filtra inmueble por uuid de lista indicada
        /// </summary>
        /// <param name="ListaInmueble"></param>
        /// <returns></returns>
        public ParcialConstruccionInmuebleModel getListWhereFirstOrDefault(IEnumerable<ParcialConstruccionInmuebleModel> ListaInmueble, string uuid)
        {
            ParcialConstruccionInmuebleModel listaParcial_Construccion_Inmueble = null;
            // Searches only the caller's list without a repository call. A null list makes Where
            // throw ArgumentNullException, and no match returns null.
            listaParcial_Construccion_Inmueble = ListaInmueble.Where(InmuebleCFDI => InmuebleCFDI.UUID == uuid).FirstOrDefault();
            return listaParcial_Construccion_Inmueble;
        }

        /// <summary>
        /// Filtra inmueble por uuid de lista indicada y la procedencia
        /// </summary>
        /// <param name="ListaInmueble"></param>
        /// <param name="uuid"></param>
        /// <param name="TipoProcedencia"></param>
        /// <returns></returns>
        public ParcialConstruccionInmuebleModel getListWhereFirstOrDefault(IEnumerable<ParcialConstruccionInmuebleModel> ListaInmueble, string uuid, string idGuidParcialConstruccion, string TipoProcedencia)
        {
            ParcialConstruccionInmuebleModel FilterListConcep = null;
            // All three fields must be equal. A row matching UUID and IdGuidParcialConstruccion
            // but carrying a different Procedencia is skipped. Where is lazy, so the scan happens
            // at FirstOrDefault and stops at the first match.
            var ListInmuebles = ListaInmueble.Where(InmuebleCFDI => InmuebleCFDI.UUID == uuid && TipoProcedencia == InmuebleCFDI.Procedencia && idGuidParcialConstruccion == InmuebleCFDI.IdGuidParcialConstruccion);
            if (ListInmuebles != null)
            {
                FilterListConcep = ListInmuebles.FirstOrDefault();
                ListInmuebles = null;
            }
            return FilterListConcep;
        }

        public bool update(ParcialConstruccionInmuebleModel value)
        {
            // The model is converted to an entity first, and the repository's bool result is
            // returned unchanged.
            var ParcialConstrucionInmueble = value.MapingModelToEntities();
            return _parcialConstruccionInmuebleRepository.update(ParcialConstrucionInmueble);
        }
        #endregion
    }
}
