/*
 * Business service for individual related-CFDI records. Writes and deletes go to an
 * ICFDIRelacionadoRepository, and reads turn the repository's entities into CFDIRelacionadoModel
 * objects through CFDIRelacionadoExtension. Two filter methods work on a sequence the caller has
 * already loaded and never touch the repository, so a caller can load once and then narrow the
 * result for each comprobante. CFDIRelacionadosService uses this service to fetch and delete the
 * member records of a related-CFDI group.
 */
using AccesoDatos.Contratos;
using AccesoDatos.Repositorios;
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Parametros;
using Common.src.Utilerias;
using Negocio.src.Contratos;
using Negocio.src.Contratos.CRUD.Find;
using Negocio.src.Mappers.CFDIApi;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Common.src.Model.Configuraciones;

namespace Negocio.Servicio
{
    public class CFDIRelacionadoService : ICFDIRelacionadoService
    {
        /// <summary>
        /// The service's only state is this field. The constructor sets it once and every method
        /// uses it.
        /// </summary>
        private ICFDIRelacionadoRepository _cfdiRelacionadoRepository;
        #region CONTRUCTOR

        /// <summary>
        /// When a repository is injected, connection and configuracion are ignored and
        /// validarConexion is not called. Otherwise a CFDIRelacionadoRepository is built over the
        /// connection that validarConexion returns.
        /// </summary>
        public CFDIRelacionadoService(IDbConnection connection, Configuracion configuracion, ICFDIRelacionadoRepository cfdiRelacionadoRepository = null )
        {

            this._cfdiRelacionadoRepository = cfdiRelacionadoRepository ?? new CFDIRelacionadoRepository(Common.src.Utilerias.ConexionDbUtils.validarConexion(connection), configuracion);
        }

        #endregion

        #region Escritura

        public bool update(CFDIRelacionadoModel value)
        {
            // A null model throws ArgumentNullException before any mapping. Unlike add and
            // addAsync, which take an entity, update takes a model and maps it to an entity first.
            if (value is null)
                throw new ArgumentNullException(nameof(value));
 
            CFDIRelacionado cfdiRelacionado = CFDIRelacionadoExtension.MapingModelToEntities(value);
            return _cfdiRelacionadoRepository.update(cfdiRelacionado);
        }

        public int add(CFDIRelacionado value)
        {
            if (value is null)
                throw new ArgumentNullException(nameof(value));
            int idComprobante = 0;
            // The value the repository's add returns is passed straight back to the caller.
            idComprobante = _cfdiRelacionadoRepository.add(value);
            return idComprobante;
        }

        public async Task<int> addAsync(CFDIRelacionado value)
        {
            if (value is null)
                throw new ArgumentNullException(nameof(value));
            int id = 0;
            id = await  _cfdiRelacionadoRepository.addAsync(value);
            return id;
        }

        public bool delete(string Value)
        {
            // Deletes by a single key, as the repository reads it. The two-argument overload below
            // narrows the delete to one UUID within one procedencia.
            return _cfdiRelacionadoRepository.delete(Value);
        }
        public bool delete(string uuid, string procedencia)
        {
            return _cfdiRelacionadoRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }
        public bool deleteByProcedencia(string procedencia)
        {
            return _cfdiRelacionadoRepository.deleteWhereProcedencia(procedencia);
        }

        public bool deleteAll()
        {
            // No filter is applied, so every row the repository covers is removed.
            return _cfdiRelacionadoRepository.deleteAll();
        }
        #endregion

        #region Lectura

        public CFDIRelacionadoModel get(string Id)
        {
            CFDIRelacionado cfdiRelacionado = _cfdiRelacionadoRepository.findOne(Id);
            return CFDIRelacionadoExtension.MapingEntitiesToModel(cfdiRelacionado);
        }

        /// <summary>
        /// Traer Por CFDI Relacion
        /// </summary>
        /// <param name="UUIDRelacion">Guid del CFDIRelacionado</param>
        /// <param name="UUID">UUID del Comprobante</param>
        /// <param name="TipoProcedencia">TipoProcedencia del Comprobante</param>
        public IEnumerable<CFDIRelacionadoModel> getListByUUIDRelacionAndUUIDAndProcedenciaCFDI
            (string UUIDRelacion, string UUID, string TipoProcedencia)
        {
            // All three values must match: the group GUID, the comprobante UUID and the
            // procedencia. CFDIRelacionadosService.getListByUUIDAndProcedenciaCFDI passes the
            // group's IdGuidRelacionados as the first argument.
            IEnumerable<CFDIRelacionado> cfdiRelacionadosDto = _cfdiRelacionadoRepository.findAnyByUUIRelacionAndUUIDAndProcedencia(UUIDRelacion, UUID, TipoProcedencia);
            return CFDIRelacionadoExtension.MapingIEnumerableEntitiesToModel(cfdiRelacionadosDto);
        }

        public IEnumerable<CFDIRelacionadoModel> getAll()
        {
            IEnumerable<CFDIRelacionado> cfdiRelacionadosBat = _cfdiRelacionadoRepository.findAll();
            return CFDIRelacionadoExtension.MapingIEnumerableEntitiesToModel(cfdiRelacionadosBat);
        }

        /// <summary>
        /// Trae la lista del comprobante en curso
        /// </summary>
        public List<CFDIRelacionadoModel> getListWhereUUIDAndIdProcedenciaAndTipoProcedencia(IEnumerable<CFDIRelacionadoModel> cfdiRelacionados, string uuid, string idCFDIRelacionados, string TipoProcedencia)
        {
            List<CFDIRelacionadoModel> CFDIRelacionadosModel = null;
            // Filters in memory with ordinal string ==, so a record is kept only when UUID,
            // IdGuidRelacionados and Procedencia all match exactly, including case. A null source
            // throws ArgumentNullException from Where, and an empty source gives an empty list.
            // ToList returns a new list, separate from the source sequence.
            CFDIRelacionadosModel = cfdiRelacionados.Where(cfdiRelacionado => cfdiRelacionado.UUID == uuid && cfdiRelacionado.IdGuidRelacionados == idCFDIRelacionados && cfdiRelacionado.Procedencia == TipoProcedencia).ToList();
            return CFDIRelacionadosModel;

        }
        public List<CFDIRelacionadoModel> getListWhereUUIDAndIdProcedenciaSinTipoProcedencia(IEnumerable<CFDIRelacionadoModel> cfdiRelacionados, string uuid, string idCFDIRelacionados)
        {
            List<CFDIRelacionadoModel> CFDIRelacionadosModel = null;
            // Same test as the filter above but without Procedencia, so records of one UUID and
            // group are returned together whatever their procedencia.
            CFDIRelacionadosModel = cfdiRelacionados.Where(cfdiRelacionado => cfdiRelacionado.UUID == uuid && cfdiRelacionado.IdGuidRelacionados == idCFDIRelacionados).ToList();
            return CFDIRelacionadosModel;

        }

        /// <summary>
        /// Traer todos cfdi relacionados por procedencia CFDI
        /// </summary>
        public IEnumerable<CFDIRelacionadoModel> getAllProcedenciaCFDI(string procedencia)
        {
            IEnumerable<CFDIRelacionado> cfdiRelacionadosDto = _cfdiRelacionadoRepository.findAllProcedencia(procedencia);
            return CFDIRelacionadoExtension.MapingIEnumerableEntitiesToModel(cfdiRelacionadosDto);

        }
        public List<CFDIRelacionadoModel> getListWhereUUIDAndTipoProcedencia(string uuid, string TipoProcedencia)
        {
            IEnumerable<CFDIRelacionado> cfdiRelacionadosDto = _cfdiRelacionadoRepository.findByUUIDAndProcedencia(uuid, TipoProcedencia);
            // The mapped sequence is materialized with ToList to fit the List return type.
            return CFDIRelacionadoExtension.MapingIEnumerableEntitiesToModel(cfdiRelacionadosDto).ToList();

        }
        #endregion
    }
}
