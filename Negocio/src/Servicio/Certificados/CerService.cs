/*
 * Wraps a certificate repository behind the service contracts, turning models into entities on the
 * way in and entities back into models on the way out. Each method makes one repository call, so
 * results for missing rows and failures come from the repository and the mappers.
 */
using AccesoDatos.src.Contratos.Certificados;
using AccesoDatos.src.Repositorios.Certificados;
using Common.src.Entidades.Certificados;
using Common.src.Model.Certificados;
using Common.src.Utilerias;
using Negocio.Contractos;
using Negocio.src.Contratos.Certificados;
using Negocio.src.Mappers.Certificados;
using System;
using System.Collections.Generic;
using System.Data;

namespace Negocio.src.Servicio.Certificados
{
    public class CerService : ICerService, IMasterService<CerModel>
    {
        #region Constructores
        private ICerRepository _cerRepository;
        /// <summary>
        /// An injected repository is used as given and the connection is then ignored. Only when
        /// none is passed is the connection checked through ConexionDbUtils and wrapped in a new
        /// CerRepository.
        /// </summary>
        public CerService(IDbConnection connection, ICerRepository cerRepository = null)
        {
            this._cerRepository = (cerRepository != null) ? cerRepository : new CerRepository(ConexionDbUtils.validarConexion(connection));
        }
        #endregion

        #region Implements
        /// <summary>
        /// Returns whatever id the repository assigns to the new row.
        /// </summary>
        public int add(CerModel value)
        {
            if (value == null) { throw new ArgumentNullException(nameof(value)); }

            int idCer = 0;
            Cer cer = value.MapingModelToEntity();
            idCer = this._cerRepository.add(cer);
            return idCer;
        }
        public bool delete(string Value) { return this._cerRepository.delete(Value); }
        public bool deleteAll() { return this._cerRepository.deleteAll(); }
        public CerModel get(string id)
        {
            Cer cer = this._cerRepository.findOne(id);
            return cer.MapingEntitiesToModel();
        }
        public IEnumerable<CerModel> getAll()
        {
            IEnumerable<Cer> cers = this._cerRepository.findAll();
            return cers.MapingIEnumerableEntitiesToModel();
        }
        public bool update(CerModel value)
        {
            if (value == null) { throw new ArgumentNullException(nameof(value)); }

            Cer cer = value.MapingModelToEntity();
            return this._cerRepository.update(cer);
        }

        #endregion
    }
}
