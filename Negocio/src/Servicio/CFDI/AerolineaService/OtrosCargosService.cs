/*
 * Handles the other-charge rows of airline CFDI records, passing calls to an other-charges
 * repository and mapping between OtroCargo and OtrosCargosModel. It sits in the middle of the
 * delete cascade: AerolineasService calls its deletes before removing airlines. Each of its own
 * deletes first calls the matching CargosService delete, then removes its own rows. Only the
 * other-charge repository's result is returned from a delete.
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
    public class OtrosCargosService : IOtrosCargosService
    {
        private readonly IOtrosCargosRepository _otrosCargosRepository;
        private readonly ICargosService _cargosService;

        #region Constructors
        /// <summary>
        /// Both collaborators are created here. The repository uses the connection checked by
        /// ConexionDbUtils.validarConexion, and the CargosService gets the same connection and
        /// configuration and repeats that check in its own constructor.
        /// </summary>
        public OtrosCargosService(IDbConnection connection,
                               Configuracion configuracion,
                               IOtrosCargosRepository otrosCargosRepository = null,
                               ICargosService cargosService = null)
        {
            otrosCargosRepository= new OtrosCargosRepository(ConexionDbUtils.validarConexion(connection), configuracion);
            _otrosCargosRepository = otrosCargosRepository;

            cargosService = new CargosService(connection, configuracion);
            _cargosService = cargosService;
        }

        #endregion

        #region Metodos Publicos

        #region Add
        /// <summary>
        /// A null value returns 0 without touching the repository.
        /// </summary>
        public int add(OtroCargo value)
        {
            int id = 0;

            if (value != null)
            {
                id = _otrosCargosRepository.add(value);
            }
            return id;
        }

        public async Task<int> addAsync(OtroCargo value)
        {
            int id = 0;

            if (value != null)
            {
                id = await _otrosCargosRepository.addAsync(value);
            }
            return id;
        }
        #endregion

        #region Delete

        /// <summary>
        /// Charges for the UUID and procedencia go first. Their delete result is discarded, so a
        /// false there does not change what this method returns.
        /// </summary>
        public bool delete(string uuid, string procedencia)
        {
            _cargosService.delete(uuid,procedencia);

            return _otrosCargosRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }
        public bool delete(string uuid)
        {
            _cargosService.delete(uuid);
            
            return _otrosCargosRepository.delete(uuid);
        }
        /// <summary>
        /// Clears all charges, then all other charges, and returns only the second result.
        /// </summary>
        public bool deleteAll()
        {
            _cargosService.deleteAll();

            return _otrosCargosRepository.deleteAll();
        }

        public bool deleteByProcedencia(string procedencia)
        {
            _cargosService.deleteByProcedencia(procedencia);

            return _otrosCargosRepository.deleteWhereProcedencia(procedencia);
        }

        #endregion

        #region Find
        public OtrosCargosModel get(string id)
        {
            OtroCargo otrosCargosE = _otrosCargosRepository.findOne(id);
            return otrosCargosE.MapingEntitiesToModel();
        }

        public IEnumerable<OtrosCargosModel> getAll()
        {
            IEnumerable<OtroCargo> otrosCargosE = _otrosCargosRepository.findAll();
            return otrosCargosE.MapingIEnumerableEntitiesToModel();
        }

        public IEnumerable<OtrosCargosModel> getAllProcedenciaCFDI(string procedencia)
        {
            IEnumerable<OtroCargo> otrosCargosE = _otrosCargosRepository.findAllProcedencia(procedencia);
            return otrosCargosE.MapingIEnumerableEntitiesToModel();
        }

        public OtrosCargosModel getListByUUIDAndProcedenciaCFDI(string uuid, string procedencia)
        {
            OtroCargo otrosCargosE = _otrosCargosRepository.findAnByUUIDAndProcedencia(uuid, procedencia);
            return otrosCargosE.MapingEntitiesToModel();
        }

        #endregion

        #region Update
        /// <summary>
        /// Maps the model to an OtroCargo entity and updates only this table; charge rows are not
        /// touched.
        /// </summary>
        public bool update(OtrosCargosModel value)
        {
            OtroCargo otrosCargosE = value.MapingModelToEntities();
            return _otrosCargosRepository.update(otrosCargosE);
        }
        #endregion
        #endregion
    }
}
