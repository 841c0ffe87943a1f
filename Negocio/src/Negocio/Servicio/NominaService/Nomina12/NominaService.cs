/*
 * Handles payroll (nomina) records by combining a repository for the nomina rows with six services
 * for its related parts: employer, employee, perceptions, deductions, other payments and
 * disabilities. Reads map repository entities to NominaModel objects through extension mappers. A
 * single nomina is then filled in with its parts, each looked up by the nomina's IdGuidNomina
 * together with the CFDI UUID and procedencia. Deletes by procedencia, and full deletes, go
 * through every part service first and the nomina repository last. A nomina list can also be
 * paired with a given list of comprobantes by UUID.
 */
using AccesoDatos.Contratos.Nomina.Nomina12;
using AccesoDatos.Entities.Nomina.Nomina12;
using AccesoDatos.Repositorios.Nomina.Nomina12;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Nomina._1_2;
using Common.src.Model.Parametros;
using Common.src.Utilerias;
using Negocio.src.Contratos;
using Negocio.src.Contratos.Nomina.Nomina12;
using Negocio.src.Mappers.CFDIApi.Nomina12;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;


namespace Negocio.Servicio.NominaService.Nomina12
{
    public class NominaService : INominaService
    {
        /// <summary>
        /// Dependencies are either injected or built in the constructor, and are not reassigned
        /// after that.
        /// </summary>
        private INominaRepository _nNominaRepository;
        private INominaPatronService _patronService;
        private INominaEmpleadoService _empleadoService;
        private IPercepcionesService _percepcionesService;
        private IDeduccionesService _deduccionesService;
        private IOtrosPagoService _otrosPagosService;
        private IIncapacidadesService _incapacidadesService;

        /// <summary>
        /// Any dependency passed as null is replaced by a default implementation built from the
        /// same connection and configuration. Each default is given the result of
        /// ConexionDbUtils.validarConexion(connection), so all seven defaults work on the one
        /// connection that was passed in.
        /// </summary>
        public NominaService(IDbConnection connection, Configuracion configuracion,
            INominaRepository nominaRepository = null,
            INominaPatronService patronService = null,
            INominaEmpleadoService empleadoService = null,
            IPercepcionesService percepcionesService = null,
            IDeduccionesService deduccionesService = null,
            IOtrosPagoService otrosPagosService = null,
            IIncapacidadesService incapacidadesService = null)
        {

            this._nNominaRepository = (nominaRepository != null) ? nominaRepository : new NominaRepository(ConexionDbUtils.validarConexion(connection), configuracion);
            this._patronService = (patronService != null) ? patronService : new NominaPatronService(ConexionDbUtils.validarConexion(connection), configuracion);
            this._empleadoService = (empleadoService != null) ? empleadoService : new NominaEmpleadoService(ConexionDbUtils.validarConexion(connection), configuracion);
            this._percepcionesService = (percepcionesService != null) ? percepcionesService : new PercepcionesService(ConexionDbUtils.validarConexion(connection), configuracion);
            this._deduccionesService = (deduccionesService != null) ? deduccionesService : new DeduccionesService(ConexionDbUtils.validarConexion(connection), configuracion);
            this._otrosPagosService = (otrosPagosService != null) ? otrosPagosService : new OtrosPagoService(ConexionDbUtils.validarConexion(connection), configuracion);
            this._incapacidadesService = (incapacidadesService != null) ? incapacidadesService : new IncapacidadesService(ConexionDbUtils.validarConexion(connection), configuracion);
        }

        /// <summary>
        /// Converts the model to its entity with MapingModelToEntities and returns the repository's
        /// update result unchanged.
        /// </summary>
        public bool update(NominaModel value)
        {
            if (value == null) throw new ArgumentNullException(nameof(value));
            var nominaEntitie = value.MapingModelToEntities();
            return _nNominaRepository.update(nominaEntitie);
        }

        /// <summary>
        /// Passes the entity straight to the repository. The local id is never assigned from that
        /// call, so the returned value is always 0.
        /// </summary>
        public int add(Nomina value)
        {
            if (value == null) throw new ArgumentNullException(nameof(value));
            int id = 0;

            _nNominaRepository.add(value);

            return id;
        }

        /// <summary>
        /// Async form of add. It also returns 0 once the repository call has finished.
        /// </summary>
        public async Task<int> addAsync(Nomina value)
        {
            if (value == null) throw new ArgumentNullException(nameof(value));
            int id = 0;

            await _nNominaRepository.addAsync(value);

            return id;
        }

        public bool delete(string Value)
        {
            return _nNominaRepository.delete(Value);
        }

        /// <summary>
        /// Deletes only the nomina rows that match both the UUID and the procedencia. Related parts
        /// held by the other services are not touched here.
        /// </summary>
        public bool delete(string uuid, string procedencia)
        {
            return _nNominaRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        /// <summary>
        /// Each part service deletes its rows for the procedencia, and the nomina rows are deleted
        /// last. Each call overwrites resultado, so the returned value is the repository's result
        /// alone.
        /// </summary>
        public bool deleteByProcedencia(string procedencia)
        {
            var resultado = false;

            resultado = _deduccionesService.deleteByProcedencia(procedencia);
            resultado = _otrosPagosService.deleteByProcedencia(procedencia);
            resultado = _percepcionesService.deleteByProcedencia(procedencia);
            resultado = _incapacidadesService.deleteByProcedencia(procedencia);
            resultado = _patronService.deleteByProcedencia(procedencia);
            resultado = _empleadoService.deleteByProcedencia(procedencia);
            resultado = _nNominaRepository.deleteWhereProcedencia(procedencia);

            return resultado;
        }

        /// <summary>
        /// Uses the same order as deleteByProcedencia, and the returned flag again comes only from
        /// the final repository call.
        /// </summary>
        public bool deleteAll()
        {
            var resultado = false;
            resultado = _deduccionesService.deleteAll();
            resultado = _otrosPagosService.deleteAll();
            resultado = _percepcionesService.deleteAll();
            resultado = _incapacidadesService.deleteAll();
            resultado = _patronService.deleteAll();
            resultado = _empleadoService.deleteAll();
            resultado = _nNominaRepository.deleteAll();

            return resultado;
        }

        /// <summary>
        /// The entity returned by findOne is passed straight to the mapper, with no null check in
        /// this method.
        /// </summary>
        public NominaModel get(string Id)
        {
            var nominaEntitie = _nNominaRepository.findOne(Id);
            return nominaEntitie.MapingEntitiesToModel();
        }

        public IEnumerable<NominaModel> getAll()
        {
            var entities = _nNominaRepository.findAll();
            return entities.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// Builds complete nomina models for one CFDI. The repository returns the nomina headers,
        /// and each one is then filled with its parts by calling every part service with its
        /// IdGuidNomina plus the same uuid and procedencia.
        /// </summary>
        public IEnumerable<NominaModel> getListByUUIDAndProcedenciaCFDI(string uuid, string procedencia)
        {
            List<NominaModel> nominaList = new List<NominaModel>();

            var entities = _nNominaRepository.findAnByUUIDAndProcedencia(uuid, procedencia);
            var nominaModelList = entities.MapingIEnumerableEntitiesToModel();

            if (nominaModelList != null)
            {
                foreach (var item in nominaModelList)
                {
                    // IdGuidNomina links this nomina to its parts. Using it means two nominas in
                    // the same CFDI do not share each other's employer, employee or line items.
                    var uuidRelacion = item.IdGuidNomina;
                    var emisor = _patronService.getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(uuidRelacion, uuid, procedencia);
                    // A null result leaves the property as the mapper set it instead of
                    // overwriting it.
                    if (emisor != null)
                    {
                        item.Emisor = emisor;
                    }

                    var receptor = _empleadoService.getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(uuidRelacion, uuid, procedencia);
                    if (receptor != null)
                    {
                        item.Receptor = receptor;
                    }

                    var percepciones = _percepcionesService.getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(uuidRelacion, uuid, procedencia);
                    if (percepciones != null)
                    {
                        item.Percepciones = percepciones;
                    }

                    var deducciones = _deduccionesService.getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(uuidRelacion, uuid, procedencia);
                    if (deducciones != null)
                    {
                        item.Deducciones = deducciones;
                    }

                    var otrosPagosEntitie = _otrosPagosService.getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(uuidRelacion, uuid, procedencia);
                    if (otrosPagosEntitie != null)
                    {
                        // Other payments are assigned only when at least one exists, so an empty
                        // result leaves OtrosPagos as the mapper set it. Count() and ToList() each
                        // enumerate the sequence.
                        if (otrosPagosEntitie.Count() > 0)
                        {
                            item.OtrosPagos = otrosPagosEntitie.ToList();
                        }
                    }

                    var incapacidadeEntities = _incapacidadesService.getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(uuidRelacion, uuid, procedencia);
                    if (incapacidadeEntities != null)
                    {
                        // Same rule as other payments: an empty sequence leaves Incapacidades
                        // unchanged.
                        if (incapacidadeEntities.Count() > 0)
                        {
                            item.Incapacidades = incapacidadeEntities.ToList();
                        }
                    }

                    nominaList.Add(item);
                }
            }



            return nominaList;
        }

        /// <summary>
        /// Loads every full nomina for the procedencia and inner-joins it with comprobanteModel on
        /// UUID. A nomina with UUID "A" and a comprobante with UUID "A" give one pair, while a
        /// nomina with no matching comprobante is dropped. The Where step keeps only pairs whose
        /// Procedencia equals the same converted string.
        /// </summary>
        public IEnumerable<NominaModel> getAllWhereListUUIDAndTipoProcedencia(IEnumerable<ComprobanteModel> comprobanteModel, TipoProcedencia tipoProcedencia, ParametrosBusquedaSQL parametrosBusquedaSQL)
        {
            IEnumerable<NominaModel> NominaModel = null;

            // The first ToList materializes the nomina models, so the join and the later Select
            // both refer to the same objects. That is why setting Listado in the ForEach is still
            // visible in the returned list.
            var resultado = getAllProcedenciaCFDIFull(ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(tipoProcedencia), parametrosBusquedaSQL).ToList()
                .Join(comprobanteModel,
                nomina => nomina.UUID,
                comprobanteListaddo => comprobanteListaddo.UUID,
                (nomina, comprobanteListaddo) => new { nomina, comprobanteListaddo })
                .Where(c => c.nomina.Procedencia == ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(tipoProcedencia))
                .Select(c => new { nominaModel = c.nomina, comprobanteListado = c.comprobanteListaddo });

            if (resultado != null)
            {
                // Enumerating the query runs the join. Each matched nomina model gets its paired
                // comprobante in Listado, then the models are collected into a list.
                resultado.ToList().ForEach(i => i.nominaModel.Listado = i.comprobanteListado);
                NominaModel = resultado.Select(i => i.nominaModel).ToList();

            }

            return NominaModel;
        }

        public IEnumerable<NominaModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            // Passes "ASC" as the sort direction, together with the search parameters, to the
            // repository's full query.
            var entities = _nNominaRepository.findAllProcedenciaFull(procedencia, ParametrosBusquedaSQL, "ASC");
            return entities.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// Differs from getAllProcedenciaCFDIFull in calling findAllProcedencia, which takes only
        /// the procedencia and no search parameters or sort direction.
        /// </summary>
        public IEnumerable<NominaModel> getAllProcedenciaCFDI(string procedencia)
        {
            var entities = _nNominaRepository.findAllProcedencia(procedencia);
            return entities.MapingIEnumerableEntitiesToModel();
        }
    }
}
