/*
 * Business service for groups of related CFDIs (CFDIRelacionados), whose members are the
 * individual records handled by ICFDIRelacionadoService. Group header rows go through
 * ICFDIRelacionadosRepository and are mapped with CFDIRelacionadosExtension. When a read needs the
 * members, it asks the child service for records matching the group's IdGuidRelacionados. Deletes
 * by procedencia, and delete-all, remove the child records first and then the header rows.
 * getAllWhereListUUIDAndTipoProcedencia pairs stored groups with comprobantes already in memory by
 * UUID.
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
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Common.src.Model.Configuraciones;

namespace Negocio.Servicio
{
    public class CFDIRelacionadosService : ICFDIRelacionadosService
    {
        /// <summary>
        /// Holds the header-row repository. The field below holds the service for member records.
        /// Both are set once, in the constructor.
        /// </summary>
        private ICFDIRelacionadosRepository _cfdiRelacionadosRepository;
        private ICFDIRelacionadoService _cfdiRelacionadoService;

        #region CONTRUCTOR

        public CFDIRelacionadosService(IDbConnection connection,
            Configuracion configuracion,
            ICFDIRelacionadosRepository cfdiRelacionadosRepository = null,
            ICFDIRelacionadoService cfdiRelacionadoService = null)
        {
            // Each collaborator that is not injected is built separately. Both defaults call
            // validarConexion on the same connection and receive the same configuracion.
            this._cfdiRelacionadosRepository = cfdiRelacionadosRepository ??
                new CFDIRelacionadosRepository(Common.src.Utilerias.ConexionDbUtils.validarConexion(connection), configuracion);
            this._cfdiRelacionadoService = cfdiRelacionadoService ??
                new CFDIRelacionadoService(Common.src.Utilerias.ConexionDbUtils.validarConexion(connection), configuracion);

        }

        #endregion

        #region Escritura

        public bool update(CFDIRelacionadosModel value)
        {
            CFDIRelacionados cfdiRelacionados = CFDIRelacionadosExtension.MapingModelToEntities(value);
            return _cfdiRelacionadosRepository.update(cfdiRelacionados);
        }

        public int add(CFDIRelacionados value)
        {
            int id = 0;
            _cfdiRelacionadosRepository.add(value);
            return id;
        }

        public async Task<int> addAsync(CFDIRelacionados value)
        {

            int id = 0;
            await _cfdiRelacionadosRepository.addAsync(value);

            return id;
        }

        public bool delete(string Value)
        {
            return _cfdiRelacionadosRepository.delete(Value);
        }
        public bool delete(string uuid, string procedencia)
        {
            return _cfdiRelacionadosRepository.deleteWhereUUIDAndProcedencia( uuid,  procedencia);
        }
        public bool deleteByProcedencia(string procedencia)
        {
            // Member records for the procedencia are deleted through the child service first, and
            // then the header rows. The returned value comes from the second call only.
            bool isComprabado = false;
            isComprabado = _cfdiRelacionadoService.deleteByProcedencia(procedencia);
            isComprabado = _cfdiRelacionadosRepository.deleteWhereProcedencia(procedencia);
            return isComprabado;
        }
        public bool deleteAll()
        {
            // Same order as deleteByProcedencia: the child records are cleared first. The result
            // returned is the header repository's deleteAll.
            _cfdiRelacionadoService.deleteAll();
            return _cfdiRelacionadosRepository.deleteAll();
        }


        #endregion

        #region Lectura

        public CFDIRelacionadosModel get(string Id)
        {
            CFDIRelacionados CFDIRelacionados = _cfdiRelacionadosRepository.findOne(Id);
            return CFDIRelacionadosExtension.MapingEntitiesToModel(CFDIRelacionados);
        }
        public CFDIRelacionadosModel getListByUUIDAndProcedenciaCFDI(string uuid, string procedencia)
        {
            // The repository returns a single group for the UUID and procedencia, not a list, and
            // that group is mapped to one model.
            CFDIRelacionados CFDIRelacionados = _cfdiRelacionadosRepository.findAnByUUIDAndProcedencia(uuid, procedencia);
            var cfdirelacionados = CFDIRelacionadosExtension.MapingEntitiesToModel(CFDIRelacionados);
            // Members are looked up only when the mapping produced a model. A null model is
            // returned as is.
            if (cfdirelacionados != null)
            {
                var listCFDIRelacionados = _cfdiRelacionadoService.getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(cfdirelacionados.IdGuidRelacionados , uuid, procedencia);
                // Members are assigned only when at least one child matches. With no matches,
                // CFDIRelacionado keeps whatever value the mapper gave it. The sequence is
                // enumerated twice, once by Count() and again by ToList().
                if(listCFDIRelacionados.Count() > 0)
                {
                    cfdirelacionados.CFDIRelacionado = listCFDIRelacionados.ToList();
                }
            }
            return cfdirelacionados;
        }
        public IEnumerable<CFDIRelacionadosModel> getAll()
        {
            IEnumerable<CFDIRelacionados> CFDIRelacionadosBat = _cfdiRelacionadosRepository.findAll();
            return CFDIRelacionadosExtension.MapingIEnumerableEntitiesToModel(CFDIRelacionadosBat);
        }

        public IEnumerable<CFDIRelacionadosModel> getAllWhereListUUIDAndTipoProcedencia(IEnumerable<ComprobanteModel> comprobanteModel, TipoProcedencia tipoProcedencia)
        {
            List<CFDIRelacionadosModel> CFDIRelacionadosModel = null;
            // Loads every group of the procedencia, using the string code from
            // parceTipoProcedenciaToStringnumero, and inner-joins the groups to comprobanteModel
            // on UUID. Groups with no matching comprobante drop out, and a group whose UUID
            // appears on two comprobantes comes out twice. The where clause repeats the
            // procedencia test on the loaded rows. Example: groups with UUIDs A and B, joined to
            // comprobantes A and C, give one pair, for A.
            var comprobanteCFDIRelacionadosModel = (from p in getAllProcedenciaCFDI(tipoProcedencia.parceTipoProcedenciaToStringnumero()).ToList() // tus relacionados en memoria
                                                     join a in comprobanteModel
                                                     on p.UUID equals a.UUID
                                                    select new {cfdiRelacionados = p, comprobanteListaddo = a } into c 
                                                    where c.cfdiRelacionados.Procedencia == tipoProcedencia.parceTipoProcedenciaToStringnumero()
                                                     select new {cfdiRelacionados = c.cfdiRelacionados, comprobanteListado = c.comprobanteListaddo })
                                                 .ToList();

            if (comprobanteCFDIRelacionadosModel != null)
            {
                // Sets Listado on each matched group model to its comprobante, changing the
                // objects that came from the join. Those same objects are then returned. An empty
                // join gives an empty list.
                comprobanteCFDIRelacionadosModel.ForEach(i => i.cfdiRelacionados.Listado = i.comprobanteListado);
                CFDIRelacionadosModel = comprobanteCFDIRelacionadosModel.Select(i => i.cfdiRelacionados).ToList();

            }



            return CFDIRelacionadosModel;

        }
        public IEnumerable<CFDIRelacionadosModel> getAllProcedenciaCFDI(string procedencia)
        {
            IEnumerable<CFDIRelacionados> CFDIRelacionadosBat = _cfdiRelacionadosRepository.findAllProcedencia(procedencia);
            return CFDIRelacionadosExtension.MapingIEnumerableEntitiesToModel(CFDIRelacionadosBat);
        }
        public IEnumerable<CFDIRelacionadosModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            IEnumerable<CFDIRelacionados> CFDIRelacionadosBat = null;
            // The search parameters and the fixed direction "ASC" go to the repository, which does
            // the filtering and ordering.
            CFDIRelacionadosBat = _cfdiRelacionadosRepository.findAllProcedenciaFull(procedencia, ParametrosBusquedaSQL, "ASC");
            return CFDIRelacionadosExtension.MapingIEnumerableEntitiesToModel(CFDIRelacionadosBat);
        }


        #endregion
    }
}
