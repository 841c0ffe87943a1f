/*
 * Manages the Percepciones record together with the PercepcionModel list, JubilacionPensionRetiro
 * and SeparacionIndemnizacion records tied to it. Single-table operations go to the repository,
 * mapping models to entities on update and entities to models on reads. Bulk deletes remove
 * jubilación rows, then percepción rows, then separación rows, and only after those the
 * Percepciones rows. The explicit relation lookup loads one Percepciones record. It then fills its
 * three nested parts, using IdGuidPercepciones as their relation key.
 */
using AccesoDatos.Contratos.Nomina.Nomina12;
using AccesoDatos.Entities.Nomina.Nomina12;
using Common.src.Contractos;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD.Find;
using Common.src.Model.Configuraciones;
using Common.src.Model.Nomina._1_2;
using Common.src.Utilerias;
using Negocio.src.Contratos.CRUD;
using Negocio.src.Contratos.Nomina.Nomina12;
using Negocio.src.Mappers.CFDIApi.Nomina12;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Negocio.Servicio.NominaService.Nomina12
{
   public class PercepcionesService : IPercepcionesService
   {
      private IPercepcionesRepository _percepcionesRepository;
      private IPercepcionService _percepcionService;
      private IJubilacionPensionRetiroService _jubilacionPensionRetiro;
      private ISeparacionIndemnizacionService _separacionIndemizacionService;
      /// <summary>
      /// Only dependencies left null are built, and ?? short-circuits. So
      /// ConexionDbUtils.validarConexion runs once per default created, from zero to four times,
      /// and the connection itself is not kept in a field.
      /// </summary>
      public PercepcionesService(IDbConnection connection, Configuracion configuracion, IPercepcionesRepository percepcionesRepository = null, IPercepcionService percepcionService = null, IJubilacionPensionRetiroService jubilacionPensionRetiro = null, ISeparacionIndemnizacionService separacionIndemizacionService = null)
      {
         _percepcionesRepository = percepcionesRepository ?? new AccesoDatos.Repositorios.Nomina.Nomina12.PercepcionesRepository(ConexionDbUtils.validarConexion(connection), configuracion);
         _percepcionService = percepcionService ?? new PercepcionService(connection: ConexionDbUtils.validarConexion(connection), configuracion: configuracion);
         _jubilacionPensionRetiro = jubilacionPensionRetiro ?? new JubilacionPensionRetiroService(connection: ConexionDbUtils.validarConexion(connection), configuracion: configuracion);
         _separacionIndemizacionService = separacionIndemizacionService ?? new SeparacionIndemnizacionService(connection: ConexionDbUtils.validarConexion(connection), configuracion: configuracion);
      }

      /// <summary>
      /// Uses the extension form of the model-to-entity mapper and returns the repository's update
      /// result unchanged.
      /// </summary>
      public bool update(PercepcionesModel value)
      {
         if (value == null)
            throw new ArgumentNullException(nameof(value));
         Percepciones percepciones = value.MapingModelToEntities();
         return _percepcionesRepository.update(percepciones);
      }

      /// <summary>
      /// The entity is inserted as given, with no mapping, unlike update.
      /// </summary>
      public int add(Percepciones value)
      {
         if (value == null)
            throw new ArgumentNullException(nameof(value));
         int resp = 0;
         _percepcionesRepository.add(value);
         return resp;
      }

      /// <summary>
      /// The insert is awaited, so repository failures surface through the returned task.
      /// </summary>
      public async Task<int> addAsync(Percepciones value)
      {
         if (value == null)
            throw new ArgumentNullException(nameof(value));
         int id = 0;
         await _percepcionesRepository.addAsync(value);
         return id;
      }

      public bool delete(string Value)
      {
         return _percepcionesRepository.delete(Value);
      }

      /// <summary>
      /// Deletes only Percepciones rows matching UUID and procedencia; the three nested services
      /// are not called.
      /// </summary>
      public bool delete(string uuid, string procedencia)
      {
         return _percepcionesRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
      }

      /// <summary>
      /// Nested rows of the procedencia are removed before the Percepciones rows. Each assignment
      /// replaces the previous flag, so the result is the repository's answer.
      /// </summary>
      public bool deleteByProcedencia(string procedencia)
      {
         bool rpta = false;
         rpta = _jubilacionPensionRetiro.deleteByProcedencia(procedencia);
         rpta = _percepcionService.deleteByProcedencia(procedencia);
         rpta = _separacionIndemizacionService.deleteByProcedencia(procedencia);
         rpta = _percepcionesRepository.deleteWhereProcedencia(procedencia);
         return rpta;
      }

      /// <summary>
      /// Uses the same four-step order as deleteByProcedencia, with no filter.
      /// </summary>
      public bool deleteAll()
      {
         bool rpta = false;
         rpta = _jubilacionPensionRetiro.deleteAll();
         rpta = _percepcionService.deleteAll();
         rpta = _separacionIndemizacionService.deleteAll();
         rpta = _percepcionesRepository.deleteAll();
         return rpta;
      }

      public PercepcionesModel get(string Id)
      {
         Percepciones percepciones = _percepcionesRepository.findOne(Id);
         return percepciones.MapingEntitiesToModel();
      }

      public IEnumerable<PercepcionesModel> getAll()
      {
         IEnumerable<Percepciones> percepciones = _percepcionesRepository.findAll();
         return percepciones.MapingIEnumerableEntitiesToModel();
      }

      /// <summary>
      /// This is an explicit interface implementation, callable only through an
      /// IGetUUIDRelacionUUIDProcedencia&lt;PercepcionesModel&gt; reference, and it returns one
      /// model rather than a list. When the mapped model is null, null is returned without querying
      /// the nested services.
      /// </summary>
      PercepcionesModel IGetUUIDRelacionUUIDProcedencia<PercepcionesModel>.getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(string UUIDRelacion, string UUID, string TipoProcedencia)
      {
         PercepcionesModel model = null;
         Percepciones percepcion = _percepcionesRepository.findByUUIRelacionAndUUIDAndProcedencia(UUIDRelacion, UUID, TipoProcedencia);
         model = percepcion.MapingEntitiesToModel();

         if (model != null)
         {
            // IdGuidPercepciones becomes the UUIDRelacion for all three nested lookups; UUID and
            // TipoProcedencia pass through unchanged.
            string relPercepcion = model.IdGuidPercepciones;
            IEnumerable<PercepcionModel> percepciones = _percepcionService.getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(relPercepcion, UUID, TipoProcedencia);
            if (percepciones != null)
            {
               // ToList copies the sequence into a List, running any deferred query once at this
               // point.
               model.Percepciones = percepciones.ToList();
            }
            JubilacionPensionRetiroModel jubilacionPensionRetiroModel = _jubilacionPensionRetiro.getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(relPercepcion, UUID, TipoProcedencia);
            // A null result leaves the mapped property as it was, here and for
            // SeparacionIndemnizacion below.
            if (jubilacionPensionRetiroModel != null)
            {
               model.JubilacionPensionRetiro = jubilacionPensionRetiroModel;
            }
            SeparacionIndemnizacionModel separacionIndemnizacionModel = _separacionIndemizacionService.getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(relPercepcion, UUID, TipoProcedencia);
            if (separacionIndemnizacionModel != null)
            {
               model.SeparacionIndemnizacion = separacionIndemnizacionModel;
            }
         }
         return model;
      }

      public IEnumerable<PercepcionesModel> getAllProcedenciaCFDI(string procedencia)
      {
         IEnumerable<Percepciones> percepciones = _percepcionesRepository.findAllProcedencia(procedencia);
         return percepciones.MapingIEnumerableEntitiesToModel();
      }

      public IEnumerable<PercepcionesModel> getAllProcedenciaCFDIFull(string procedencia, Common.src.Model.Parametros.ParametrosBusquedaSQL ParametrosBusquedaSQL)
      {
         // Ascending order is fixed here; callers cannot choose the direction through this method.
         IEnumerable<Percepciones> percepciones = _percepcionesRepository.findAllProcedenciaFull(procedencia, ParametrosBusquedaSQL, "ASC");
         return percepciones.MapingIEnumerableEntitiesToModel();
      }
   }
}
