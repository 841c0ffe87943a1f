/*
 * Manages airline records for CFDI documents, passing each call to an airline repository and
 * mapping between the Aerolinea entity and AerolineaModel. Every delete cascades. It first calls
 * the matching delete on an IOtrosCargosService, and the shown OtrosCargosService clears charges
 * through CargosService before its own rows, so rows go in the order charges, other charges, then
 * airlines. Only the airline repository's result is returned, and the results of the dependent
 * deletes are never checked.
 */
using AccesoDatos.src.Contratos.AerolineasR;
using AccesoDatos.src.Repositorios.AerolineasRepo;
using Common.src.Entidades.AerolineasE;
using Common.src.Model.AerolineasM;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Negocio.src.Contratos.AerolineasS;
using Negocio.src.Mapping.CFDIApi.AerolineaE;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.CFDI.AerolineaService
{
    public class AerolineasService : IAerolineasService
    {
        private readonly IAerolineaRepository _aerolineaRepository;
        private readonly IOtrosCargosService _otrosCargosService;

        #region Constructors
        /// <summary>
        /// Either collaborator may be injected. When one is left null, the default repository is
        /// built on the connection after ConexionDbUtils.validarConexion, and the default
        /// OtrosCargosService receives the connection as passed.
        /// </summary>
        public AerolineasService(IDbConnection connection,
                               Configuracion configuracion,
                               IAerolineaRepository aerolineaRepository = null,
                               IOtrosCargosService otrosCargosService = null)
        {
            _aerolineaRepository = aerolineaRepository == null ? new AerolineaRepository(ConexionDbUtils.validarConexion(connection), configuracion) : aerolineaRepository;
            _otrosCargosService = otrosCargosService==null ? new OtrosCargosService(connection,configuracion) : otrosCargosService;
        }
        #endregion

        #region Metodos Publicos

        #region Add
        /// <summary>
        /// A null value never reaches the repository and gives 0. Otherwise the id the repository
        /// returns is passed back.
        /// </summary>
        public int add(Aerolinea value)
        {
            int id = 0;

            if (value != null)
            {
                id = _aerolineaRepository.add(value);
            }
            return id;
        }

        public async Task<int> addAsync(Aerolinea value)
        {
            int id = 0;

            if (value != null)
            {
                id = await _aerolineaRepository.addAsync(value);
            }
            return id;            
        }        
        #endregion

        #region Delete
        /// <summary>
        /// Dependent rows for this UUID and procedencia are removed first. Their boolean result is
        /// ignored, so the return value reflects only the airline delete.
        /// </summary>
        public bool delete(string uuid, string procedencia)
        {
            _otrosCargosService.delete(uuid, procedencia);

            return _aerolineaRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        public bool delete(string uuid)
        {
            _otrosCargosService.delete(uuid);
            
            return _aerolineaRepository.delete(uuid);
        }

        /// <summary>
        /// Wipes the dependent tables first, then all airline rows, and again returns only the
        /// airline result.
        /// </summary>
        public bool deleteAll()
        {
            _otrosCargosService.deleteAll();

            return _aerolineaRepository.deleteAll();
        }

        public bool deleteByProcedencia(string procedencia)
        {
            _otrosCargosService.deleteByProcedencia(procedencia);

            return _aerolineaRepository.deleteWhereProcedencia(procedencia);
        }
        #endregion

        #region Find
        public AerolineaModel get(string id)
        {
            Aerolinea aerolineaE = _aerolineaRepository.findOne(id);
            return aerolineaE.MapingEntitiesToModel();
        }

        public IEnumerable<AerolineaModel> getAll()
        {
            IEnumerable<Aerolinea> aerolineasE = _aerolineaRepository.findAll();
            return aerolineasE.MapingIEnumerableEntitiesToModel();
        }

        public IEnumerable<AerolineaModel> getAllProcedenciaCFDI(string procedencia)
        {
            IEnumerable<Aerolinea> aerolineasE = _aerolineaRepository.findAllProcedencia(procedencia);
            return aerolineasE.MapingIEnumerableEntitiesToModel();
        }

        public IEnumerable<AerolineaModel> getAllProcedenciaCFDIFull(string procedencia, Common.src.Model.Parametros.ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            // The sort direction is fixed to ascending here, while the other search values come
            // from ParametrosBusquedaSQL unchanged.
            IEnumerable<Aerolinea> aerolineasE = _aerolineaRepository.findAllProcedenciaFull(procedencia, ParametrosBusquedaSQL, "ASC");
            return aerolineasE.MapingIEnumerableEntitiesToModel();
        }

        public AerolineaModel getListByUUIDAndProcedenciaCFDI(string uuid, string procedencia)
        {
            Aerolinea aerolineaE = _aerolineaRepository.findAnByUUIDAndProcedencia(uuid, procedencia);
            return aerolineaE.MapingEntitiesToModel();
        }
        #endregion

        #region Update
        public bool update(AerolineaModel value)
        {
            Aerolinea aerolineaE = value.MapingModelToEntities();
            return _aerolineaRepository.update(aerolineaE);
        }
        #endregion

        #region Listas
        /// <summary>
        /// Searches an in-memory list, not the database, and returns the first model whose UUID and
        /// Procedencia both equal the arguments. It returns null when the list is null or nothing
        /// matches. String == is ordinal and case-sensitive, so with uuid "A1" and TipoProcedencia
        /// "E", an item with UUID "a1" is skipped.
        /// </summary>
        public AerolineaModel getListWhereFirstOrDefault(IEnumerable<AerolineaModel> aerolineas, string uuid, string TipoProcedencia)
        {
            AerolineaModel aerolinea = null;
            if (aerolineas != null)
            {
                IEnumerable<AerolineaModel> aerolineasTemp = aerolineas.Where(aerolineaCFDI => (aerolineaCFDI.UUID == uuid) && (TipoProcedencia == aerolineaCFDI.Procedencia));
                if (aerolineasTemp != null)
                {
                    // FirstOrDefault runs the lazy Where filter and stops at the first match, so
                    // later duplicates are not examined.
                    aerolinea = aerolineasTemp.FirstOrDefault();

                    aerolineasTemp = Enumerable.Empty<AerolineaModel>();
                    aerolineasTemp = null;
                }
            }

            return aerolinea;
        }
        #endregion

        #endregion
    }
}
