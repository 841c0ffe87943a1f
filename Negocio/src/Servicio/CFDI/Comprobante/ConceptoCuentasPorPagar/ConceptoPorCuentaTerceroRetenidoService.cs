using AccesoDatos.src.Contratos;
using AccesoDatos.src.Repositorios;
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.ConceptoPorCuentaParte;
using Common.src.Utilerias;
using Negocio.src.Contratos;
using Negocio.src.Mapping.CFDIApi;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.CFDI.Comprobante.ConceptoCuentasPorPagar
{
    /// <summary>
    /// Service over the withheld taxes of items billed on behalf of third parties, delegating
    /// storage to its repository and mapping between entities and models.
    /// </summary>
    public class ConceptoPorCuentaTerceroRetenidoService : IConceptoPorCuentaTerceroRetenidoService
    {
        #region declaraciones 
        private IConceptoPorCuentaTerceroRetenidoRepository _conceptoPorCuentaTerceroRetenidoRepository;
        #endregion
        #region Constructor 
        public ConceptoPorCuentaTerceroRetenidoService(IDbConnection connection, Configuracion configuracion, IConceptoPorCuentaTerceroRetenidoRepository conceptoPorCuentaTerceroRetenidoRepository = null)
        {
            // Without the optional repository a default one is built on the validated connection.
            _conceptoPorCuentaTerceroRetenidoRepository = conceptoPorCuentaTerceroRetenidoRepository ?? new ConceptoPorCuentaTerceroRetenidoRepository(ConexionDbUtils.validarConexion(connection), configuracion);
        }
        #endregion

         /*
         * Añade a la base de datos la entidad proporcionada pro
         * parametro de entrada
         *
         * @Param Value 
         * @Return identificador del registro añadido
         */
        public int add(PorCuentaTerceroRetenido value)
        {
            // Zero is returned for a null value because nothing is stored in that case.
            int id = 0;
            if (value != null)
            {
                id = _conceptoPorCuentaTerceroRetenidoRepository.add(value); 
            }
            return id;
        }

        
        /*
         * Añade asincronamente a la base de datos la entidad proporcionada pro
         * parametro de entrada
         *
         * @Param Value 
         * @Return identificador del registro añadido
         */
        public async Task<int> addAsync(PorCuentaTerceroRetenido value)
        {
            int id = 0;
            if (value != null)
            {
                // The repository call is skipped for a null value, so the task completes with zero
                // without touching the database.
                id = await _conceptoPorCuentaTerceroRetenidoRepository.addAsync(value);
            }
            return id;
        }

        /**
        * Metodo que elimina registros de la base de datos haciendo un filtrado por
        * UUID y procedencia
        *
        * @param uuid
        * @param procedencia
        * @return Boolan Registro eliminado de la base de datos  
        *
        */
        public bool delete(string uuid, string procedencia)
        {
            return _conceptoPorCuentaTerceroRetenidoRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        /*
         * Elimina un registro especifico de la base de datos 
         * haciendo un filtrado por identificador unico dado por parametro de entrada
         *
         * @Param uuid identificador unico de registro en la base de datos
         * @Return Boolan que indica si se elimino el registro  de la base de datos 
         */
        public bool delete(string uuid)
        {
            // The parameter is the record identifier passed to the repository, not the invoice
            // UUID used by the two-argument overload.
            return _conceptoPorCuentaTerceroRetenidoRepository.delete(uuid);
        }

        /*
       * Elimina todos los registros de la base de datos 
       *
       * @Return Boolan que indica si se elimino los registros de la base de datos 
       */
        public bool deleteAll()
        {
            return _conceptoPorCuentaTerceroRetenidoRepository.deleteAll();
        }

        /**
       * Metodo que Elimina registros de la base de datos haciendo un filtrado por su procedencia 
       *
       * @param procedencia
       * @return Boolan Registro eliminado de la base de datos 
       *
       */
        public bool deleteByProcedencia(string procedencia)
        {
            return _conceptoPorCuentaTerceroRetenidoRepository.deleteWhereProcedencia(procedencia);
        }

        /*
       * Obtiene el registro filtrado por su ID dado por la base de datos
       *
       * @Param Identificador unico en la base de datos
       * @Return Entidad filtrada por el identidicador unico
       */
        public PorCuentaTerceroRetenidoModel get(string id)
        {
            PorCuentaTerceroRetenido instance = _conceptoPorCuentaTerceroRetenidoRepository.findOne(id);
            // The mapper receives whatever findOne returns, so a missing id depends on how it
            // handles a null entity.
            return instance.MapingEntitiesToModel();
        }

        /*
        * Obtiene todos los registros de la base de datos
        *
        * @Return Listado de los registros de la base de datos
        */
        public IEnumerable<PorCuentaTerceroRetenidoModel> getAll()
        {
            IEnumerable<PorCuentaTerceroRetenido> instance = _conceptoPorCuentaTerceroRetenidoRepository.findAll();
            return instance.MapingIEnumerableEntitiesToModel();
        }

        /*
        * Obtiene listado con los registros de la base de datos
        * filtrados por procedencia
        *
        * @Param procedencia
        * @Return Listado con los registros de la procedencia indicada
        */
        public IEnumerable<PorCuentaTerceroRetenidoModel> getAllProcedenciaCFDI(string procedencia)
        {
            IEnumerable<PorCuentaTerceroRetenido> instance = _conceptoPorCuentaTerceroRetenidoRepository.findAllProcedencia(procedencia);
            return instance.MapingIEnumerableEntitiesToModel();
        }


        /*
       * Obtiene el registro filtrado por UUID y por clave de procedencia
       *
       * @Param uuid
       * @Param procedencia
       * @Return Registro en la base de Datos filtrado por UUID y procedencia
       */
        public PorCuentaTerceroRetenidoModel getListByUUIDAndProcedenciaCFDI(string uuid, string procedencia)
        {
            PorCuentaTerceroRetenido instance = _conceptoPorCuentaTerceroRetenidoRepository.findAnByUUIDAndProcedencia(uuid, procedencia);
            // Only a single entity is mapped even if several withheld taxes share the UUID and
            // origin; which one is returned is left to the repository.
            return instance.MapingEntitiesToModel();
        }

        /*
        * Actualiza la entidad de PorCuentaTerceroRetenido mediante la entidad modelo 
        *
        * @Param modelo de la entidad que se quiere actualizar en la base de datos 
        * @Return Boolan Registro actualizado 
        */
        public bool update(PorCuentaTerceroRetenidoModel value)
        {
            PorCuentaTerceroRetenido instance = value.MapingModelToEntities();
            return this._conceptoPorCuentaTerceroRetenidoRepository.update(instance);
        }

        /*
        * Obtiene los registros del listado proporcionado haciendo un filtrado por UUID,
        * Id de por cuenta de tercero y procedencia
        *
        * @Param  UUID (Unique Universal ID)
        * @Return Listado de registros filtrado  
        */
        public IEnumerable<PorCuentaTerceroRetenidoModel> getListWhereUUIDAndIdConceptoAndTipoProcedencia(IEnumerable<PorCuentaTerceroRetenidoModel> impuetosRetenidos, string uuid, string IdPorCuentaTercero, string TipoProcedencia)
        {
            IEnumerable<PorCuentaTerceroRetenidoModel> detallePedimento = null;
            // The filter is deferred and runs against the given list each time the result is
            // enumerated; all three keys must match exactly, and a null list throws here.
            detallePedimento = impuetosRetenidos.Where(retenidoCFDI => retenidoCFDI.UUID == uuid && retenidoCFDI.IdPorCuentaTercero == IdPorCuentaTercero && retenidoCFDI.Procedencia == TipoProcedencia);
            return detallePedimento;
        }
    }
}
