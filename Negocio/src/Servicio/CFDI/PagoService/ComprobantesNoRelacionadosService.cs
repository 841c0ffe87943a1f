/*
 * Wraps one repository for non-related vouchers, passing writes and deletes straight through and
 * turning returned entities into model objects with the mapping extension methods. Every method
 * uses the single repository held in the field, which the constructor sets once. Callers can
 * inject their own repository; otherwise one is built over the given connection and configuration.
 * Add and delete calls skip the repository when the argument is null and return 0 or false
 * instead, so a 0 or false result can come from a null argument as well as from the repository.
 */
using AccesoDatos.src.Contratos;
using AccesoDatos.src.Contratos.Pagos;
using AccesoDatos.src.Repositorios.Pagos;
using Common.src.Entidades;
using Common.src.Entidades.Pago;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Pago;
using Common.src.Utilerias;
using Negocio.src.Contratos;
using Negocio.src.Contratos.Pagos;
using Negocio.src.Mapping.CFDIApi.Pagos;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.CFDI.PagoService
{
    /// <summary>
    /// Servicio para la lógica de negocio de la tabla Comprobantes No Relacionado
    /// </summary>
    public class ComprobantesNoRelacionadosService : IComprobantesNoRelacionadosService
    {
        private IComprobantesNoRelacionadosRepository _comprobantesNoRelacionadosRepository;
        public ComprobantesNoRelacionadosService(IDbConnection connection, Configuracion configuracion, IComprobantesNoRelacionadosRepository comprobantesNoRelacionadosRepository = null)
        {
            // When no repository is injected, the connection is first passed through
            // ConexionDbUtils.validarConexion, and the result and the configuration build the
            // default repository.
            _comprobantesNoRelacionadosRepository = comprobantesNoRelacionadosRepository ?? new ComprobantesNoRelacionadosRepository(Common.src.Utilerias.ConexionDbUtils.validarConexion(connection), configuracion);
        }     

        public int add(ComprobantesNoRelacionado value)
        {
            // Stays 0 when value is null, so the repository is never called with a null voucher.
            int id = 0;
            if (value is not null)
            {
                id = _comprobantesNoRelacionadosRepository.add(value);
            }
            return id;
        }

        public async Task<int> addAsync(ComprobantesNoRelacionado value)
        {
            int id = 0;
            if (value is not null)
            {
                id = await _comprobantesNoRelacionadosRepository.addAsync(value);
            }
            return id;
        }

        public bool delete(string uuid)
        {
            bool isDelete = false;
            // Only null is screened out; an empty string is still passed to the repository.
            if (uuid is not null)
            {
                isDelete = _comprobantesNoRelacionadosRepository.delete(uuid);
            }
            return isDelete;
        }

        public async Task<bool> deleteAsync(string uuid)
        {
            bool isDelete = false;
            if (uuid is not null)
            {
                isDelete = await _comprobantesNoRelacionadosRepository.deleteAsync(uuid);
            }
            return isDelete;
        }

        /// <summary>
        /// There is no guard here, so what gets removed depends on the repository alone.
        /// </summary>
        public bool deleteAll()
        {
            return _comprobantesNoRelacionadosRepository.deleteAll();
        }

        /// <summary>
        /// Returns every voucher of the given document type as a sequence.
        /// </summary>
        public IEnumerable<ComprobantesNoRelacionadoModel> findListTipoDocumento(string TipoDocumento)
        {
            var comprobantes = _comprobantesNoRelacionadosRepository.findListTipoDocumento(TipoDocumento);
            return comprobantes.MapingIEnumerableEntitiesToModel();
        }

        public IEnumerable<ComprobantesNoRelacionadoModel> getAll()
        {
            var comprobantes = _comprobantesNoRelacionadosRepository.findAll();
            return comprobantes.MapingIEnumerableEntitiesToModel();
        }

        public async Task<IEnumerable<ComprobantesNoRelacionadoModel>> getAllAsync()
        {
            var comprobantes = await _comprobantesNoRelacionadosRepository.findAllAsync();
            return comprobantes.MapingIEnumerableEntitiesToModel();
        }

        public ComprobantesNoRelacionadoModel get(string uuid)
        {
            // Neither the uuid nor the found entity is checked; whatever findOne returns goes
            // straight into MapingEntitiesToModel.
            return _comprobantesNoRelacionadosRepository.findOne(uuid).MapingEntitiesToModel();
        }

        /// <summary>
        /// The repository has no update; a voucher is stored again with add.
        /// </summary>
        public bool update(ComprobantesNoRelacionadoModel value)
        {
            // Every call throws NotSupportedException, so callers must not rely on update for this
            // service.
            throw new System.NotSupportedException();
        }
    }
}
