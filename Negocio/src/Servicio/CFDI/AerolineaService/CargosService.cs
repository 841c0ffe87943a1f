/*
 * Handles the charge rows of airline CFDI records, passing each call to a charges repository.
 * Reads map Cargo entities to CargosModel, and update maps the model back to an entity. It is the
 * innermost step of the airline delete cascade: OtrosCargosService calls these deletes before
 * removing its own rows, and these deletes touch only the charge table.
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
using System.Threading.Tasks;

namespace Negocio.src.Servicio.CFDI.AerolineaService
{
    public class CargosService : ICargosService
    {
        private readonly ICargosRepository _cargosRepository;

        #region Constructors
        public CargosService(IDbConnection connection,
                               Configuracion configuracion,
                               ICargosRepository cargosRepository = null)
        {
            // Builds the repository on the connection checked by ConexionDbUtils.validarConexion,
            // with the given configuration.
            _cargosRepository = new CargosRepository(ConexionDbUtils.validarConexion(connection), configuracion);            
        }
        #endregion

        #region Metodos Publicos

        #region Add
        /// <summary>
        /// A null value is not sent to the repository and 0 is returned. Otherwise the repository's
        /// id is returned.
        /// </summary>
        public int add(Cargo value)
        {
            int id = 0;

            if (value != null)
            {
                id = _cargosRepository.add(value);
            }
            return id;
        }
        /// <summary>
        /// Follows the same null rule as add and awaits the repository only for a non-null value.
        /// </summary>
        public async Task<int> addAsync(Cargo value)
        {
            int id = 0;

            if (value != null)
            {
                id = await _cargosRepository.addAsync(value);
            }
            return id;
        }
        #endregion

        #region Delete

        /// <summary>
        /// Removes only charge rows that match both the UUID and the procedencia, and nothing here
        /// cascades further.
        /// </summary>
        public bool delete(string uuid, string procedencia)
        {
            return _cargosRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }
        public bool delete(string uuid)
        {
            return _cargosRepository.delete(uuid);
        }
        public bool deleteAll()
        {
            return _cargosRepository.deleteAll();
        }

        public bool deleteByProcedencia(string procedencia)
        {
            return _cargosRepository.deleteWhereProcedencia(procedencia);
        }        
        #endregion

        #region Find
        public CargosModel get(string id)
        {
            Cargo cargosE = _cargosRepository.findOne(id);
            return cargosE.MapingEntitiesToModel();
        }

        public IEnumerable<CargosModel> getAll()
        {
            IEnumerable<Cargo> cargosE = _cargosRepository.findAll();
            return cargosE.MapingIEnumerableEntitiesToModel();
        }

        public IEnumerable<CargosModel> getAllProcedenciaCFDI(string procedencia)
        {
            IEnumerable<Cargo> cargosE = _cargosRepository.findAllProcedencia(procedencia);
            return cargosE.MapingIEnumerableEntitiesToModel();
        }

        public CargosModel getListByUUIDAndProcedenciaCFDI(string uuid, string procedencia)
        {
            Cargo cargosE = _cargosRepository.findAnByUUIDAndProcedencia(uuid, procedencia);
            return cargosE.MapingEntitiesToModel();
        }
        #endregion

        #region Update
        /// <summary>
        /// The model is converted to a Cargo entity first, and the repository's success flag is
        /// returned unchanged.
        /// </summary>
        public bool update(CargosModel value)
        {
            Cargo cargosE = value.MapingModelToEntities();
            return _cargosRepository.update(cargosE);
        }
        #endregion

        #endregion
    }
}
