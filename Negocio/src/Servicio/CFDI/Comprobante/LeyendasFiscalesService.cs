using AccesoDatos.src.Contratos;
using AccesoDatos.src.Repositorios;
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Negocio.src.Contratos;
using Negocio.src.Mapping.CFDIApi;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.CFDI.Comprobante
{
    /// <summary>
    /// Service over fiscal legend records; the bulk deletes also remove the plain legends through
    /// the legend service.
    /// </summary>
    public class LeyendasFiscalesService : ILeyendasFiscalesService
    {

        #region declaraciones 
        private ILeyendasFiscalesRepository _leyendasFiscalesRepository;
        /// <summary>
        /// Without an injected legend service, a default one is built on the same validated
        /// connection, so both services share that connection.
        /// </summary>
        private ILeyendaService _leyendaService;

        #endregion

        #region Constructor 
        public LeyendasFiscalesService(IDbConnection connection, Configuracion configuracion, ILeyendasFiscalesRepository LeyendasFiscalesRespository = null, ILeyendasFiscalesService LeyendasFiscalesSerice = null, ILeyendaService leyendaService = null)
        {
            _leyendasFiscalesRepository = LeyendasFiscalesRespository ?? new LeyendasFiscalesRepository(ConexionDbUtils.validarConexion(connection), configuracion);
            // The connection is validated a second time here even when the repository was
            // injected, because the legend service is built independently.
            _leyendaService = leyendaService ?? new LeyendaService(ConexionDbUtils.validarConexion(connection), configuracion);
        }
        #endregion


        /*
         * Añade a la base de datos la entidad proporcionada pro
         * parametro de entrada
         *
         * @Param Value 
         * @Return identificador del registro añadido
         */
        public int add(LeyendasFiscales value)
        {
            int id = 0;
            if (value != null)
            {
                id = _leyendasFiscalesRepository.add(value);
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
        public async Task<int> addAsync(LeyendasFiscales value)
        {
            int id = 0;
            if (value != null)
            {
                id =await _leyendasFiscalesRepository.addAsync(value);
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
        public bool delete(string uuid , string procedencia)
        {
            return _leyendasFiscalesRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        /*
         * Elimina un registro especifico de la base de datos 
         * haciendo un filtrado por identificador unico dado por parametro de entrada
         *
         * @Param Value identificador unico de registro en la base de datos
         * @Return Boolan que indica si se elimino el registro  de la base de datos 
         */
        public bool delete(string Value)
        {
            return _leyendasFiscalesRepository.delete(Value);
        }

        /*
       * Elimina todas las leyendas y todos los registros de leyendas fiscales
       * de la base de datos 
       *
       * @Return Boolan que indica si se elimino los registros de leyendas fiscales 
       */
        public bool deleteAll()
        {
            // Legends are deleted before fiscal legends, but both deletes always run regardless of
            // the first result.
            bool elimiaco = false;
            elimiaco = _leyendaService.deleteAll();
            // This overwrites the legend result, so the return value reflects only the fiscal
            // legend delete; a failed legend delete goes unreported.
            elimiaco = _leyendasFiscalesRepository.deleteAll();
            return elimiaco;
        }

        /**
       * Metodo que Elimina las leyendas y las leyendas fiscales de la base de datos
       * haciendo un filtrado por su procedencia 
       *
       * @param procedencia
       * @return Boolan Registro eliminado de la base de datos 
       *
       */
        public bool deleteByProcedencia(string procedencia)
        {
            bool deletedLegends = false;
            deletedLegends = _leyendaService.deleteByProcedencia(procedencia);
            // As in deleteAll, only the fiscal legend result is returned; the result of the legend
            // delete is discarded.
            deletedLegends=_leyendasFiscalesRepository.deleteWhereProcedencia(procedencia);
            return deletedLegends;
        }




        /*
        * Obtiene listado de registros en la base de datos
        *
        * @Return Listado de la entidad LeyendasFiscales en la base de Datos  
        */
        public IEnumerable<LeyendasFiscalesModel> findAll()
        {
            IEnumerable<LeyendasFiscales> instance = _leyendasFiscalesRepository.findAll();
            return instance.MapingIEnumerableEntitiesToModel();
        }


        /*
       * Obtiene el registro filtrado por su identificador unico
       *
       * @Param id identificador unico
       * @Return Registro de la entidad LeyendasFiscales en la base de Datos
       */
        public LeyendasFiscalesModel findOne(string id)
        {
            // A lookup by record id; does the same as get.
            LeyendasFiscales instance = _leyendasFiscalesRepository.findOne(id);
            return instance.MapingEntitiesToModel();
        }

        /// <summary>
        /// Gets one fiscal legend by record id; a missing record leaves the outcome to the mapper's
        /// handling of null.
        /// </summary>
        public LeyendasFiscalesModel get(string id)
        {
            LeyendasFiscales instance = _leyendasFiscalesRepository.findOne(id);
            return instance.MapingEntitiesToModel();
        }

        /*
       * Obtiene listado de registros en la base de datos
       *
       * @Return Listado de la entidad LeyendasFiscales en la base de Datos  
       */
        public IEnumerable<LeyendasFiscalesModel> getAll()
        {
            IEnumerable<LeyendasFiscales> instance = _leyendasFiscalesRepository.findAll();
            return instance.MapingIEnumerableEntitiesToModel();
        }

        /*
       * Obtiene listado con los registros de la base de datos
       * filtrados por procedencia
       *
       * @Param procedencia
       * @Return Listado con los registros de la entidad LeyendasFiscales de la procedencia indicada
       */
        public IEnumerable<LeyendasFiscalesModel> getAllProcedenciaCFDI(string procedencia)
        {
            IEnumerable<LeyendasFiscales> instance = _leyendasFiscalesRepository.findAllProcedencia(procedencia);
            return instance.MapingIEnumerableEntitiesToModel();
        }


        /*
       * Obtiene el registro filtrado por UUID y por clave de procedencia
       *
       * @Param uuid
       * @Param procedencia
       * @Return Registro de la entidad LeyendasFiscales filtrado por UUID y procedencia
       */
        public LeyendasFiscalesModel getListByUUIDAndProcedenciaCFDI(string uuid, string procedencia)
        {
            LeyendasFiscales instance = _leyendasFiscalesRepository.findAnByUUIDAndProcedencia(uuid, procedencia);
            return instance.MapingEntitiesToModel();
        }


        /*
         * Obtiene el primer registro del listado proporcionado haciendo un filtrado
         * por UUID y procedencia
         *
         * @Param  UUID (Unique Universal ID)
         * @Return Primer registro que coincide o null  
         */
        public LeyendasFiscalesModel getListWhereFirstOrDefault(IEnumerable<LeyendasFiscalesModel> ListaLeyenda, string uuid , string TipoProcedencia)
        {
            LeyendasFiscalesModel leyenda = null;
            // Matches on both UUID and origin with exact string equality; a null input list throws
            // here.
            IEnumerable<LeyendasFiscalesModel> listaLeyenda = ListaLeyenda.Where(LeyendasFiscalesCFDI => LeyendasFiscalesCFDI.UUID == uuid && TipoProcedencia == LeyendasFiscalesCFDI.Procedencia);
            // Where never yields null, so this branch always runs and FirstOrDefault gives null
            // when nothing matches.
            if (listaLeyenda != null)
            {
                leyenda = listaLeyenda.FirstOrDefault();
                listaLeyenda = null;
            }
            return leyenda;
        }


        /// <summary>
        /// Maps the model to an entity and passes it to the repository, returning its update
        /// result.
        /// </summary>
        public bool update(LeyendasFiscalesModel value)
        {
            LeyendasFiscales instance = value.MapingModelToEntities();
            return this._leyendasFiscalesRepository.update(instance);
        }
    }
}
