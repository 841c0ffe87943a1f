/*
 * Manages OtroPago records and the SubsidioAlEmpleo and CompensacionSaldosFavor records nested
 * under each one, all reached through one shared database connection. Writes and lookups by id or
 * procedencia go straight to the repository. Models are mapped to entities on update, and entities
 * are mapped back to models on reads. Bulk deletes call the subsidy service, then the compensation
 * service, then the repository, so nested rows go before the payments they hang from. The relation
 * lookup rebuilds the tree by querying both nested services once for each payment found.
 */
using Common.src.Contractos;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD.Find;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Negocio.src.Contratos.Nomina.Nomina12;
using Negocio.src.Mappers.CFDIApi.Nomina12;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Negocio.Servicio.NominaService.Nomina12
{
   public class OtrosPagoService : IOtrosPagoService
   {
      private AccesoDatos.Contratos.Nomina.Nomina12.IOtrosPagoRepository _otrosPagoRepository;
      private Negocio.src.Contratos.Nomina.Nomina12.ICompensacionSaldosAFavorService _compesacionService;
      private Negocio.src.Contratos.Nomina.Nomina12.ISubsidioAlEmpleoService _subsidioService;
      /// <summary>
      /// Kept so that every default dependency built in the constructor receives this same
      /// connection instance.
      /// </summary>
      private IDbConnection _connection = null;
      /// <summary>
      /// Each dependency left null is built here from the same connection and configuration, so
      /// callers can inject their own implementations and otherwise get the concrete repository and
      /// services.
      /// </summary>
      public OtrosPagoService(IDbConnection connection, Configuracion configuracion, AccesoDatos.Contratos.Nomina.Nomina12.IOtrosPagoRepository otrosPagoRepository = null, Negocio.src.Contratos.Nomina.Nomina12.ICompensacionSaldosAFavorService compesacionService = null, Negocio.src.Contratos.Nomina.Nomina12.ISubsidioAlEmpleoService subsidioService = null)
      {
         _connection = connection;
         _otrosPagoRepository = otrosPagoRepository ?? new AccesoDatos.Repositorios.Nomina.Nomina12.OtrosPagoRepository(_connection, configuracion);
         _compesacionService = compesacionService ?? new CompensacionSaldosAFavorService(_connection, configuracion);
         _subsidioService = subsidioService ?? new SubsidioAlEmpleoService(_connection, configuracion);
      }

      /// <summary>
      /// The model is converted to the entity form the repository persists, and the boolean is
      /// whatever the repository reports.
      /// </summary>
      public bool update(Common.src.Model.Nomina._1_2.OtroPagoModel value)
      {
         if (value == null)
            throw new ArgumentNullException(nameof(value));
         AccesoDatos.Entities.Nomina.Nomina12.OtroPago percepciones = Negocio.src.Mappers.CFDIApi.Nomina12.OtroPagoExtension.MapingModelToEntities(value);
         return _otrosPagoRepository.update(percepciones);
      }

      /// <summary>
      /// Unlike update, this takes an entity already in repository form, so no mapping is applied
      /// before the insert.
      /// </summary>
      public int add(AccesoDatos.Entities.Nomina.Nomina12.OtroPago value)
      {
         if (value == null)
            throw new ArgumentNullException(nameof(value));
         int resp = 0;
         _otrosPagoRepository.add(value);
         return resp;
      }

      /// <summary>
      /// The repository insert is awaited before returning, so a repository exception surfaces
      /// through the returned task.
      /// </summary>
      public async Task<int> addAsync(AccesoDatos.Entities.Nomina.Nomina12.OtroPago value)
      {
         if (value == null)
            throw new ArgumentNullException(nameof(value));
         int id = 0;
         await _otrosPagoRepository.addAsync(value);
         return id;
      }

      public bool delete(string Value)
      {
         return _otrosPagoRepository.delete(Value);
      }

      /// <summary>
      /// Removes only OtroPago rows matching both UUID and procedencia; unlike deleteByProcedencia,
      /// the nested subsidy and compensation services are not called.
      /// </summary>
      public bool delete(string uuid, string procedencia)
      {
         return _otrosPagoRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
      }

      /// <summary>
      /// Nested subsidy and compensation rows of the procedencia are removed first, then the
      /// OtroPago rows. Each assignment replaces the previous flag, so the result is the
      /// repository's answer.
      /// </summary>
      public bool deleteByProcedencia(string procedencia)
      {
         bool rpta = false;
         rpta = _subsidioService.deleteByProcedencia(procedencia);
         rpta = _compesacionService.deleteByProcedencia(procedencia);
         rpta = _otrosPagoRepository.deleteWhereProcedencia(procedencia);
         return rpta;
      }

      /// <summary>
      /// Uses the same three-step order as deleteByProcedencia, applied with no filter.
      /// </summary>
      public bool deleteAll()
      {
         bool rpta = false;
         rpta = _subsidioService.deleteAll();
         rpta = _compesacionService.deleteAll();
         rpta = _otrosPagoRepository.deleteAll();
         return rpta;
      }

      /// <summary>
      /// Looks up one entity by id and maps it; no nested-service calls are made here.
      /// </summary>
      public Common.src.Model.Nomina._1_2.OtroPagoModel get(string Id)
      {
         AccesoDatos.Entities.Nomina.Nomina12.OtroPago percepciones = _otrosPagoRepository.findOne(Id);
         return percepciones.MapingEntitiesToModel();
      }

      public IEnumerable<Common.src.Model.Nomina._1_2.OtroPagoModel> getAll()
      {
         IEnumerable<AccesoDatos.Entities.Nomina.Nomina12.OtroPago> percepciones = _otrosPagoRepository.findAll();
         return percepciones.MapingIEnumerableEntitiesToModel();
      }

      /// <summary>
      /// Rebuilds each payment with its nested records. The payment's IdGuidOtroPago is the
      /// relation key for both nested services, while UUID and TipoProcedencia pass through
      /// unchanged. Example: two payments found give one repository query plus two subsidy lookups
      /// and two compensation lookups, five calls in all.
      /// </summary>
      public IEnumerable<Common.src.Model.Nomina._1_2.OtroPagoModel> getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(string UUIDRelacion, string UUID, string TipoProcedencia)
      {
         List<Common.src.Model.Nomina._1_2.OtroPagoModel> lst = new List<Common.src.Model.Nomina._1_2.OtroPagoModel>();
         IEnumerable<AccesoDatos.Entities.Nomina.Nomina12.OtroPago> otrosPagos = _otrosPagoRepository.findAnyByUUIRelacionAndUUIDAndProcedencia(UUIDRelacion, UUID, TipoProcedencia);
         IEnumerable<Common.src.Model.Nomina._1_2.OtroPagoModel> otrosPagosModel = otrosPagos.MapingIEnumerableEntitiesToModel();

         // If the mapper yields null, the loop is skipped and an empty list is returned rather
         // than null.
         if (otrosPagosModel != null)
         {
            foreach (Common.src.Model.Nomina._1_2.OtroPagoModel otroPago in otrosPagosModel)
            {
               string relOtroPago = otroPago.IdGuidOtroPago;

               var subsidioList = _subsidioService.getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(relOtroPago, UUID, TipoProcedencia);

               // A null answer keeps whatever the mapper already set on the property instead of
               // overwriting it.
               if (subsidioList != null)
               {
                  otroPago.SubsidioAlEmpleo = subsidioList;
               }
               var compensacionSaldosFavor = _compesacionService.getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(relOtroPago, UUID, TipoProcedencia);

               if (compensacionSaldosFavor != null)
               {
                  otroPago.CompensacionSaldosFavor = compensacionSaldosFavor;
               }

               lst.Add(otroPago);
            }
         }

         return lst;
      }

      /// <summary>
      /// Filters the supplied sequence in memory with ordinal string equality on UUID, IdGuidNomina
      /// and Procedencia. The Where is deferred, so matching runs each time the result is
      /// enumerated and sees later changes to the source. A null source makes Where throw
      /// ArgumentNullException.
      /// </summary>
      public IEnumerable<Common.src.Model.Nomina._1_2.OtroPagoModel> getListWhereUUIDAndIdGuidAndTipoProcedencia(IEnumerable<Common.src.Model.Nomina._1_2.OtroPagoModel> otrosPagos,
         string uuid,
         string idGuidNomina, string TipoProcedencia,
         IEnumerable<Common.src.Model.Nomina._1_2.SubsidioAlEmpleoModel> subsidioAlEmpleoModels,
         IEnumerable<Common.src.Model.Nomina._1_2.CompensacionSaldosFavorModel> compensacionSaldosFavorModels)
      {
         List<Common.src.Model.Nomina._1_2.OtroPagoModel> otrosPagoModels = new List<Common.src.Model.Nomina._1_2.OtroPagoModel>();
         var models = otrosPagos.Where(otroPago => otroPago.UUID == uuid
         && otroPago.IdGuidNomina == idGuidNomina
         && otroPago.Procedencia == TipoProcedencia);

         return models;
      }

      public IEnumerable<Common.src.Model.Nomina._1_2.OtroPagoModel> getAllProcedenciaCFDI(string procedencia)
      {
         IEnumerable<AccesoDatos.Entities.Nomina.Nomina12.OtroPago> otrosPagos = _otrosPagoRepository.findAllProcedencia(procedencia);
         return otrosPagos.MapingIEnumerableEntitiesToModel();
      }

      /// <summary>
      /// Passes a fixed ascending order to the repository; findAllProcedenciaClaveFull lets the
      /// caller choose the direction.
      /// </summary>
      public IEnumerable<Common.src.Model.Nomina._1_2.OtroPagoModel> getAllProcedenciaCFDIFull(string procedencia, Common.src.Model.Parametros.ParametrosBusquedaSQL ParametrosBusquedaSQL)
      {
         IEnumerable<AccesoDatos.Entities.Nomina.Nomina12.OtroPago> otrosPagos = _otrosPagoRepository.findAllProcedenciaFull(procedencia, ParametrosBusquedaSQL, "ASC");
         return otrosPagos.MapingIEnumerableEntitiesToModel();
      }

      /// <summary>
      /// Forwards to the repository with isClaveSAT moved to the last argument; orderBy defaults to
      /// ASC and is passed through as given.
      /// </summary>
      public IEnumerable<Common.src.Model.Nomina._1_2.OtroPagoModel> findAllProcedenciaClaveFull(string procedencia, bool isClaveSAT, Common.src.Model.Parametros.ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC")
      {
         IEnumerable<AccesoDatos.Entities.Nomina.Nomina12.OtroPago> otroPagos = _otrosPagoRepository.findAllProcedenciaClaveFull(procedencia, parametrosBusquedaSQL, orderBy, isClaveSAT);
         return otroPagos.MapingIEnumerableEntitiesToModel();
      }
   }
}
