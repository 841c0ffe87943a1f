using AccesoDatos.src.Contratos;
using AccesoDatos.src.Repositorios;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Entidades;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Negocio.src.Contratos;
using Negocio.src.Mapping.CFDIApi;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;


namespace Negocio.src.Servicio.CFDI.Comprobante
{
    /// <summary>
    /// Service over the legend records of an invoice: it forwards persistence to the repository and
    /// maps stored entities to models on reads and models to entities on updates.
    /// </summary>
    public class LeyendaService : ILeyendaService
    {

        #region declaraciones 
        private ILeyendaRepository _leyendaRepository; 
        /// <summary>
        /// This field is never assigned in the constructor, so it stays null; the matching
        /// constructor argument is accepted but not stored.
        /// </summary>
        private ILeyendaService _leyendaService;
        #endregion

        #region Constructor 
        public LeyendaService(IDbConnection connection , Configuracion configuracion , ILeyendaRepository LeyendaRespository = null , ILeyendaService LeyendaService = null)
        {
            // A repository passed in is used as is and the connection is then not validated;
            // otherwise the connection is checked before a default repository is built from it.
            _leyendaRepository = LeyendaRespository ?? new LeyendaRepository(ConexionDbUtils.validarConexion(connection), configuracion);
        }
        #endregion


         /*
         * Añade a la base de datos la entidad proporcionada pro
         * parametro de entrada
         *
         * @Param Value 
         * @Return identificador del registro añadido
         */
        public int add(Leyenda value)
        {
            // Zero is the result when nothing is stored, so callers see zero for a null value.
            int id = 0;
            if (value != null)
            {
                id = _leyendaRepository.add(value);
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
        public async Task<int> addAsync(Leyenda value)
        {
            int id = 0;
            if (value != null)
            {
                // A null value never reaches the repository and the method completes with zero
                // without awaiting anything.
                id =await _leyendaRepository.addAsync(value);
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
            return _leyendaRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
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
            return _leyendaRepository.delete(Value);
        }

        /*
       * Elimina todos los registros de la base de datos 
       *
       * @Return Boolan que indica si se elimino los registros de la base de datos 
       */
        public bool deleteAll()
        {
            return _leyendaRepository.deleteAll();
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
            return _leyendaRepository.deleteWhereProcedencia(procedencia);
        }


        /*
        * Obtiene el primer registro en la base de datos haciendo un filtrado por UUID 
        *
        * @Param  UUID (Unique Universal ID)
        * @Return Primer registro de la entidad Leyenda o null  
        */
        public LeyendaModel getListWhereFirstOrDefault(string uuid)
        {
            LeyendaModel LeyendaModel = null;
            // This loads and maps every legend through getAll before filtering in memory, so its
            // cost grows with the whole table rather than with the matches.
            LeyendaModel = getAll().Where(LeyendaModelCFDI => LeyendaModelCFDI.UUID == uuid).FirstOrDefault();
            return LeyendaModel;
        }


        /*
        * Obtiene el registro en la base de datos haciendo un filtrado por ID 
        *
        * @Param  id (Unique  ID)
        * @Return Registro de la entidad Leyenda en la base de Datos  
        */
        public LeyendaModel get(string id)
        {
            Leyenda instance = _leyendaRepository.findOne(id);
            // The repository result is passed straight to the mapper, so a missing id depends on
            // how the mapper treats a null entity.
            return instance.MapingEntitiesToModel();
        }


        /*
        * Obtiene listado de registros en la base de datos
        *
        * @Return Listado de la entidad Leyenda en la base de Datos  
        */
        public IEnumerable<LeyendaModel> getAll()
        {
            IEnumerable<Leyenda> instance = _leyendaRepository.findAll();
            return instance.MapingIEnumerableEntitiesToModel();
        }


        /*
        * Obtiene listado con los registros de la base de datos
        * filtrados por procedencia
        *
        * @Param procedencia
        * @Return Listado con los registros de la entidad Leyenda de la procedencia indicada
        */
        public IEnumerable<LeyendaModel> getAllProcedenciaCFDI(string procedencia)
        {
            IEnumerable<Leyenda> instance = _leyendaRepository.findAllProcedencia(procedencia);
            return instance.MapingIEnumerableEntitiesToModel();
        }


        /*
       * Obtiene el registro filtrado por UUID y por clave de procedencia
       *
       * @Param uuid
       * @Param procedencia
       * @Return Registro de la entidad Leyenda en la base de Datos filtrado por UUID y procedencia
       */
        public LeyendaModel getListByUUIDAndProcedenciaCFDI(string uuid, string procedencia)
        {
            Leyenda instance = _leyendaRepository.findAnByUUIDAndProcedencia(uuid, procedencia);
            // Only one entity is mapped even when several rows share the UUID and origin; which
            // one comes back is decided by the repository.
            return instance.MapingEntitiesToModel();
        }


        /*
        * Actualiza la entidad de Leyenda mediante la entidad modelo 
        *
        * @Param instanceModel
        * @Return boolean registro actualizado 
        */
        public bool update(LeyendaModel value)
        {
            // The model is mapped to an entity first because the repository works on stored
            // entities, not models.
            Leyenda instance = value.MapingModelToEntities();
            return this._leyendaRepository.update(instance);
        }

        /*
         * Obtiene el primer registro del listado proporcionado haciendo un filtrado por UUID 
         *
         * @Param  ListaLeyenda listado de leyendas
         * @Param  UUID (Unique Universal ID)
         * @Return Primer registro que coincide con el UUID o null  
         */
        public LeyendaModel getListWhereFirstOrDefault(IEnumerable<LeyendaModel> ListaLeyenda, string uuid)
        {
            LeyendaModel leyenda = null;
            // Where never returns null, so the check below always passes; a null input list throws
            // here instead.
            IEnumerable<LeyendaModel> listaLeyenda = ListaLeyenda.Where(LeyendaCFDI => LeyendaCFDI.UUID == uuid);
            // An empty filter result makes FirstOrDefault return null, so null means no legend
            // with that UUID.
            if (listaLeyenda != null)
            {
                leyenda = listaLeyenda.FirstOrDefault();
            }
            return leyenda;
        }


        /*
        * Obtiene los registros del listado proporcionado haciendo un filtrado por UUID,
        * procedencia e Id de las leyendas fiscales
        *
        * @Param  UUID (Unique Universal ID)
        * @Return Listado de la entidad Leyenda filtrado  
        */
        public IEnumerable<LeyendaModel> getListWhereUUIDAndIdLeyendasFiscalesAndTipoProcedencia(IEnumerable<LeyendaModel> ListaLeyenda, string uuid, string idGuidLeyendasFiscales, string TipoProcedencia)
        {
            IEnumerable<LeyendaModel> leyenda = null;
            // All three keys must match exactly, with ordinal string equality, so a null key only
            // matches records whose field is also null.
            IEnumerable<LeyendaModel> listaLeyenda = ListaLeyenda.Where(
                LeyendaCFDI => LeyendaCFDI.UUID == uuid
                && (TipoProcedencia == LeyendaCFDI.Procedencia)
                && (idGuidLeyendasFiscales == LeyendaCFDI.IdGuidLeyendasFiscales));
            if (listaLeyenda != null)
            {
                // The returned sequence is deferred, so it is evaluated against the source list
                // each time the caller enumerates it.
                leyenda = listaLeyenda;
                // These reassignments only change the local variable; the sequence already handed
                // to the result is unaffected.
                listaLeyenda = Enumerable.Empty<LeyendaModel>();
                listaLeyenda = null;
            }
            return leyenda;
        }
    }
}
