/*
 * Serves Percepcion records of the 1.1 payroll model by forwarding to one repository chosen in the
 * constructor. It maps entities to PercepcionModel on reads and maps the model to an entity on
 * update. Deletes can target one key, a uuid together with its procedencia, a whole procedencia,
 * or every row. One method works purely in memory, joining two already loaded lists instead of
 * querying.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using AccesoDatos.Entities.Nomina.Nomina11;
using Common.src.Model.Configuraciones;
using Common.src.Model.Nomina._1_1;
using Negocio.src.Mappers.CFDIApi.Nomina11;

namespace Negocio.src.Servicio.NominaService.Nomina11
{
    public class PercepcionService : Contratos.Nomina.Nomina11.IPercepcionService
    {
        private AccesoDatos.Contratos.Nomina.Nomina11.IPercepcionRespository _percepcionRepository;


        /// <summary>
        /// The connection is validated first. A passed repository is used as is; otherwise a
        /// PercepcionRepository is created from the validated connection and the configuration.
        /// </summary>
        public PercepcionService(IDbConnection connection, Configuracion configuracion, AccesoDatos.Contratos.Nomina.Nomina11.IPercepcionRespository? percepcionRepository = null)
        {
            IDbConnection dbConexion = Common.src.Utilerias.ConexionDbUtils.validarConexion(connection);

            _percepcionRepository = percepcionRepository ?? new AccesoDatos.Repositorios.Nomina.Nomina11.PercepcionRepository(dbConexion, configuracion);

        }

        /// <summary>
        /// Null is rejected before mapping, and the repository's boolean result is returned
        /// unchanged.
        /// </summary>
        public bool update(Common.src.Model.Nomina._1_1.PercepcionModel value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            Percepcion percepcion = value.MapingModelToEntities();
            
            return _percepcionRepository.update(percepcion);
            

        }


        public int add(Percepcion value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            int id = 0;

            _percepcionRepository.add(value);
            return id;
        }

        public async Task<int> addAsync( Percepcion value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            int id = 0;

            _percepcionRepository.add( value);
            return id;
        }


        public bool delete(string Value)
        {
            return _percepcionRepository.delete(Value);
        }

        /// <summary>
        /// Unlike the single-key delete, both uuid and procedencia narrow which rows the repository
        /// removes.
        /// </summary>
        public bool delete(string uuid, string procedencia)
        {
            return _percepcionRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        public bool deleteByProcedencia( string procedencia)
        {
            return _percepcionRepository.deleteWhereProcedencia(procedencia);
        }


        public bool deleteAll()
        {
            return _percepcionRepository.deleteAll();
        }


        public PercepcionModel get(string Id)
        {
            Percepcion percepcion = _percepcionRepository.findOne(Id);
            return percepcion.MapingEntitiesToModel();
        }

        public IEnumerable<Common.src.Model.Nomina._1_1.PercepcionModel> getAll()
        {
            IEnumerable<Percepcion> percepcions = _percepcionRepository.findAll();
            IEnumerable<PercepcionModel> percepcionModels = percepcions.MapingIEnumerableEntitiesToModel();
            return percepcionModels;
        }


        /// <summary>
        /// Looks up rows that match all three of UUIDRelacion, UUID and TipoProcedencia, and maps
        /// each one to a model.
        /// </summary>
        public IEnumerable<Common.src.Model.Nomina._1_1.PercepcionModel> getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(string UUIDRelacion, string UUID, string TipoProcedencia)
        {
            IEnumerable<Percepcion> percepcion = _percepcionRepository.findAnyByUUIRelacionAndUUIDAndProcedencia(UUIDRelacion, UUID, TipoProcedencia);
            IEnumerable<PercepcionModel> percepcionplModel = percepcion.MapingIEnumerableEntitiesToModel();
            return percepcionplModel;

        }

        /// <summary>
        /// Performs an inner join in memory on UUID. It keeps a pair only when the percepcion's
        /// Procedencia equals tipoProcedencia and the percepciones entry's IdGuidNomina equals
        /// idGuidNomina. A percepcion is emitted once per matching percepciones entry, so UUID A
        /// with two matching entries yields two copies, and a percepcion with no match is dropped.
        /// Only the five copied fields are set on each result.
        /// </summary>
        public IEnumerable<PercepcionModel> getListWhereUUIDAndIdGuidAndTipoProcedencia(IEnumerable<PercepcionesModel> percepcionesModel, IEnumerable<PercepcionModel> percepcionModel, string idGuidNomina, string uuid, string tipoProcedencia)
        {
            IEnumerable<PercepcionModel> listaPercepciones = null;

            // ToList runs the join once here, so later enumeration does not re-scan the source
            // lists.
            listaPercepciones = (from percepcion in percepcionModel
                            join percepciones in percepcionesModel on percepcion.UUID equals percepciones.UUID
                            where percepcion.Procedencia == tipoProcedencia
                            && percepciones.IdGuidNomina == idGuidNomina
                            select new PercepcionModel()
                            {
                                TipoPercepcion = percepcion.TipoPercepcion,
                                Clave = percepcion.Clave,
                                Concepto = percepcion.Concepto,
                                ImporteGravado = percepcion.ImporteGravado,
                                ImporteExento = percepcion.ImporteExento
                            }).ToList();

            return listaPercepciones;

        }


        /// <summary>
        /// Returns every row of the given procedencia, mapped to models.
        /// </summary>
        public IEnumerable<PercepcionModel> getAllProcedenciaCFDI(string procedencia)
        {
            IEnumerable<Percepcion> percepcion = _percepcionRepository.findAllProcedencia(procedencia);
            IEnumerable<PercepcionModel> percepcionModel = percepcion.MapingIEnumerableEntitiesToModel();
            return percepcionModel;
        }

    }
}
