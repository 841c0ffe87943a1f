/*
 * Provides create, read, update and delete operations for ACuentaTerceros records by handing each
 * call to an IACuentaTercerosRepository. Writes take the entity directly. Reads return models
 * produced by the CFDIApi mapping extensions, and update maps a model back to an entity before
 * saving it. The repository is the only state: it is set once in the constructor and shared by
 * every method.
 */
using Common.src.Contractos.CRUD.Add;
using Negocio.src.Mapping.CFDIApi;
using System.Collections.Generic;
using Negocio.src.Contratos;
using System.Data;
using Common.src.Entidades;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using AccesoDatos.src.Repositorios;
using AccesoDatos.src.Contratos;
using Common.src.Utilerias;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.CFDI.Comprobante
{
    public class ACuentaTercercosService : IACuentaTercercosService
    {
        private AccesoDatos.src.Contratos.IACuentaTercerosRepository _conceptoPorCuentaTerceroRepository;
        /// <summary>
        /// An injected repository takes precedence. When none is given, a concrete
        /// ACuentaTercerosRepository is built from the configuration and the connection returned by
        /// ConexionDbUtils.validarConexion.
        /// </summary>
        public ACuentaTercercosService(IDbConnection connection, Configuracion configuracion, IACuentaTercerosRepository conceptoPorCuentaTerceroRepository = null)
        {
            _conceptoPorCuentaTerceroRepository = (conceptoPorCuentaTerceroRepository!= null) ? conceptoPorCuentaTerceroRepository :
                new ACuentaTercerosRepository(ConexionDbUtils.validarConexion(connection), configuracion);
            ;
        }

        /// <summary>
        /// A null value never reaches the repository and yields 0; otherwise the result is whatever
        /// id the repository's add returns.
        /// </summary>
        public int add(ACuentaTerceros value)
        {
            int idReturn = 0;
            if (value != null)
            {
                idReturn =_conceptoPorCuentaTerceroRepository.add(value);
            }
            return idReturn;
        }

        /// <summary>
        /// Same rule as add: null gives 0 with nothing awaited, otherwise the repository's addAsync
        /// result is awaited and returned.
        /// </summary>
        public async Task<int> addAsync(ACuentaTerceros value)
        {
            int id = 0;
            if (value != null)
            {
                id = await _conceptoPorCuentaTerceroRepository.addAsync(value);
            }
            return id;
        }

        /// <summary>
        /// Removes by UUID and procedencia together, whereas the single-argument overload passes
        /// only the UUID to the repository.
        /// </summary>
        public bool delete(string uuid, string procedencia)
        {
            return _conceptoPorCuentaTerceroRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        public bool delete(string uuid)
        {
            return _conceptoPorCuentaTerceroRepository.delete(uuid);
        }

        public bool deleteAll()
        {
            return _conceptoPorCuentaTerceroRepository.deleteAll();
        }

        public bool deleteByProcedencia(string procedencia)
        {
            return _conceptoPorCuentaTerceroRepository.deleteWhereProcedencia(procedencia);
        }

        /// <summary>
        /// The entity from findOne goes straight to the mapping extension, so what a missing id
        /// produces depends on findOne and that extension.
        /// </summary>
        public ACuentaTercerosModel get(string id)
        {
            ACuentaTerceros entitie = _conceptoPorCuentaTerceroRepository.findOne(id);
            return entitie.MapingEntitiesToModel();
        }

        public IEnumerable<ACuentaTercerosModel> getAll()
        {
            IEnumerable<ACuentaTerceros> entities = _conceptoPorCuentaTerceroRepository.findAll();
            return entities.MapingIEnumerableEntitiesToModel();
        }

        public IEnumerable<ACuentaTercerosModel> getAllProcedenciaCFDI(string procedencia)
        {
            IEnumerable<ACuentaTerceros> entities = _conceptoPorCuentaTerceroRepository.findAllProcedencia(procedencia);
            return entities.MapingIEnumerableEntitiesToModel();
        }
     
        public ACuentaTercerosModel getListByUUIDAndProcedenciaCFDI(string uuid, string procedencia)
        {
            ACuentaTerceros findConceptos = _conceptoPorCuentaTerceroRepository.findAnByUUIDAndProcedencia(uuid, procedencia);
            return findConceptos.MapingEntitiesToModel();
        }

        public bool update(ACuentaTercerosModel value)
        {
            ACuentaTerceros entitie = value.MapingModelToEntities();
           return _conceptoPorCuentaTerceroRepository.update(entitie);
        
        }
    }
}
