/*
 * Provides CRUD and query operations over payroll (Nomina 1.1) records, and assembles each payroll
 * with its perceptions, deductions, disabilities and overtime by calling the four child services.
 * Reads go through the repository, whose entities are mapped to models; the children are then
 * fetched using each payroll's IdGuidNomina as the relation key. Bulk deletes run the child
 * services first and the payroll repository last. The repository and all child services are either
 * injected or built from the same connection and configuration.
 */
using AccesoDatos.Contratos.Nomina.Nomina11;
using AccesoDatos.Entities.Nomina.Nomina11;
using AccesoDatos.Repositorios.Nomina.Nomina11;
using Common.src.Contractos.CRUD.Add;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Nomina._1_1;
using Common.src.Utilerias;
using Common.src.Enum;
using Negocio.src.Contratos.CRUD;
using Negocio.src.Contratos.CRUD.Find;
using Negocio.src.Contratos.Nomina.Nomina11;
using Negocio.src.Mappers.CFDIApi.Nomina11;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.NominaService.Nomina11
{
    /// <summary>
    /// Holds one repository and four child services for the object's whole life, and keeps no other
    /// state between calls.
    /// </summary>
    public class NominaService : INominaService
    {
        private INominaRepository _nNominaRepository;
        private IPercepcionesService _percepcionService;
        private IDeduccionesService _deduccionesService;
        private IHorasExtraService _horasExtrasService;
        private IIncapacidadesService _incapacidadService;

        /// <summary>
        /// Each argument left null is replaced by a concrete implementation built on the connection
        /// passed through ConexionDbUtils.validarConexion, so tests can inject any subset of the
        /// dependencies.
        /// </summary>
        public NominaService(
            IDbConnection connection,
            Configuracion configuracion,
            INominaRepository nominaRepository = null,
            IPercepcionesService percepcionService = null,
            IDeduccionesService deduccionesService = null,
            IHorasExtraService horasExtrasService = null,
            IIncapacidadesService incapacidadService = null)
        {
            _nNominaRepository = nominaRepository ?? new NominaRepository(ConexionDbUtils.validarConexion(connection), configuracion);
            _percepcionService = percepcionService ?? new PercepcionesService(ConexionDbUtils.validarConexion(connection), configuracion);
            _deduccionesService = deduccionesService ?? new DeduccionesService(ConexionDbUtils.validarConexion(connection), configuracion);
            _horasExtrasService = horasExtrasService ?? new HorasExtraService(ConexionDbUtils.validarConexion(connection), configuracion);
            _incapacidadService = incapacidadService ?? new IncapacidadesService(ConexionDbUtils.validarConexion(connection), configuracion);
        }

        /// <summary>
        /// Maps the model to its entity before handing it to the repository, and returns the
        /// repository's update result.
        /// </summary>
        public bool update(NominaModel value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            var nomina = value.MapingModelToEntities();
            return _nNominaRepository.update(nomina);
        }

        /// <summary>
        /// Passes the entity straight to the repository with no mapping, unlike update, which takes
        /// a model.
        /// </summary>
        public int add(Nomina value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            int id = 0;
            _nNominaRepository.add(value);
            return id;
        }

        public async Task<int> addAsync(Nomina value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            int id = 0;
            await _nNominaRepository.addAsync(value);
            return id;
        }

        public bool delete(string Value)
        {
            return _nNominaRepository.delete(Value);
        }

        public bool delete(string uuid, string procedencia)
        {
            return _nNominaRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        /// <summary>
        /// Removes the child rows for the origin before the payroll rows: deductions, overtime,
        /// disabilities, then perceptions, each through its own service. The returned flag is the
        /// one the final payroll repository call reports.
        /// </summary>
        public bool deleteByProcedencia(string procedencia)
        {
            bool resul = false;
            resul = _deduccionesService.deleteByProcedencia(procedencia);
            resul = _horasExtrasService.deleteByProcedencia(procedencia);
            resul = _incapacidadService.deleteByProcedencia(procedencia);
            resul = _percepcionService.deleteByProcedencia(procedencia);
            resul = _nNominaRepository.deleteWhereProcedencia(procedencia);
            return resul;
        }

        /// <summary>
        /// Uses the same order as deleteByProcedencia but with no origin filter, so it clears every
        /// table these services cover.
        /// </summary>
        public bool deleteAll()
        {
            bool resul = false;
            resul = _deduccionesService.deleteAll();
            resul = _horasExtrasService.deleteAll();
            resul = _incapacidadService.deleteAll();
            resul = _percepcionService.deleteAll();
            resul = _nNominaRepository.deleteAll();
            return resul;
        }

        /// <summary>
        /// Returns the mapped payroll on its own; no child collections are loaded here, unlike
        /// getListByUUIDAndProcedenciaCFDI.
        /// </summary>
        public NominaModel get(string Id)
        {
            var nominaByuuid = _nNominaRepository.findOne(Id);
            return nominaByuuid.MapingEntitiesToModel();
        }

        public IEnumerable<NominaModel> getAll()
        {
            var nominaAll = _nNominaRepository.findAll();
            return nominaAll.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// Returns a new list, empty when the repository yields nothing, with each payroll enriched
        /// by four further service calls. For example, three payrolls for one UUID lead to twelve
        /// child lookups.
        /// </summary>
        public IEnumerable<NominaModel> getListByUUIDAndProcedenciaCFDI(string uuid, string procedencia)
        {
            List<NominaModel> listResul = new List<NominaModel>();
            var nominaListaByUUIDAndProcedencia = _nNominaRepository.findAnByUUIDAndProcedencia(uuid, procedencia);
            var nominaModel = nominaListaByUUIDAndProcedencia.MapingIEnumerableEntitiesToModel();
            if (nominaModel != null)
            {
                if (nominaModel.Count() > 0)
                {
                    foreach (var nomina in nominaModel)
                    {
                        // Each payroll's own GUID links it to its child rows, while uuid and
                        // procedencia narrow the lookup to the same voucher and origin.
                        var uuidRelacion = nomina.IdGuidNomina;

                        // Percepciones
                        var listaPercepciones = _percepcionService.getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(uuidRelacion, uuid, procedencia);
                        // Perceptions arrive as one grouped model, not a list, and are assigned
                        // whenever the service returns one.
                        if(listaPercepciones != null)
                        {
                            nomina.Percepciones = listaPercepciones;
                        }

                        // Deducciones
                        var listaDeduccion = _deduccionesService.getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(uuidRelacion, uuid, procedencia);
                        if(listaDeduccion != null)
                        {
                            nomina.Deducciones = listaDeduccion;
                        }
                        // Incapadicades
                        var listaIncapasidades = _incapacidadService.getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(uuidRelacion, uuid, procedencia);
                        // Disabilities and overtime are assigned only when at least one row
                        // exists, so an empty lookup leaves the property as the mapper set it.
                        if(listaIncapasidades != null)
                        {
                            if(listaIncapasidades.Count() > 0)
                            {
                                nomina.Incapacidades = listaIncapasidades.ToList();
                            }
                        }
                        // Horas etras
                        var listaHorasExtra = _horasExtrasService.getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(uuidRelacion, uuid, procedencia);
                        if(listaHorasExtra != null)
                        {
                            if(listaHorasExtra.Count() > 0)
                            {
                                nomina.HorasExtras = listaHorasExtra.ToList();
                            }
                        }
                        listResul.Add(nomina);
                    }
                }
            }
            return listResul;
        }

        public IEnumerable<NominaModel> getAllWhereListUUIDAndTipoProcedencia(IEnumerable<ComprobanteModel> comprobanteModel, TipoProcedencia tipoProcedencia)
        {
            // Filto el que es de la procedencia que necesitos.
            List<NominaModel> nominaModelListaFil = null;
            // Loads every payroll of the origin, then inner-joins it with the given vouchers on
            // UUID. A payroll with no matching voucher is dropped. A payroll that matches two
            // vouchers appears twice as the same instance.
            var list = getAllProcedenciaCFDI(tipoProcedencia.parceTipoProcedenciaToStringnumero()).ToList().Join(
                   comprobanteModel,
                   nomina => nomina.UUID,
                   comprobanteListaddo => comprobanteListaddo.UUID,
                   (nomina, comprobanteListaddo) => new { nomina = nomina, comprobanteListaddo = comprobanteListaddo }).Where(c => c.nomina.Procedencia == tipoProcedencia.parceTipoProcedenciaToStringnumero())
                    .Select(c => new { c.nomina, comprobanteListado = c.comprobanteListaddo })
                    .ToList();
            if (list != null)
            {
                // Guardo el listado en el Nomina para despues filtrar
                list.ForEach(i => i.nomina.Listado = i.comprobanteListado);
                // Each payroll carries its matching voucher in Listado. When one instance matches
                // several vouchers, it keeps the last one assigned.
                nominaModelListaFil = list.Select(i => i.nomina).ToList();
            }
            return nominaModelListaFil;
        }

        /// <summary>
        /// Filters by origin only, as a string; the typed overload above converts TipoProcedencia
        /// with parceTipoProcedenciaToStringnumero.
        /// </summary>
        public IEnumerable<NominaModel> getAllProcedenciaCFDI(string procedencia)
        {
            var listaModelByProcedencia = _nNominaRepository.findAllProcedencia(procedencia);
            return listaModelByProcedencia.MapingIEnumerableEntitiesToModel();
        }
    }
}
