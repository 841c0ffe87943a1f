/*
 * Wraps a repository of retained tax concepts: adds and deletes go straight through, updates map a
 * ConceptoImpuestoRetenidoModel to an entity first, and reads map entities back to models. The
 * repository is either injected or built from a validated connection and configuration. Lookups by
 * UUID, concept and procedencia work two ways: one loads every row for a procedencia and filters
 * it in memory, the other filters a sequence the caller already holds.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Common.Contratos;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD.Find;
using Common.src.Entidades;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Negocio.src.Contratos;
using Negocio.src.Mappers.CFDIApi;
using AccesoDatos.Repositorios;
using Common.src.Contratos.CRUD;

namespace Negocio.Servicio
{
    public class ConceptoRetenidoService : IConceptoRetenidoService
    {
        /// <summary>
        /// Set once in the constructor and used by every method, so all calls on one instance go
        /// through the same repository.
        /// </summary>
        private IConceptosRetenidosRepository _concetoImpuestoRetenidoRepository;

        public ConceptoRetenidoService(IDbConnection connection, Configuracion configuracion, IConceptosRetenidosRepository conceptoImpuestoRetenido = null)
        {

            // Because ?? only evaluates its right side when the injected repository is null,
            // validarConexion is called and the connection and configuration are used only in that
            // case.
            this._concetoImpuestoRetenidoRepository = conceptoImpuestoRetenido ?? new ConceptoImpuestoRetenidoRepository(ConexionDbUtils.validarConexion(connection), configuracion);
        }


        /// <summary>
        /// Unlike add, which takes an entity as is, update receives a model and maps it before
        /// calling the repository.
        /// </summary>
        public bool update(ConceptoImpuestoRetenidoModel value)
        {
            var _entity = value.MapingModelToEntities();
            return _concetoImpuestoRetenidoRepository.update(_entity);
        }

        public int add(ConceptoImpuestoRetenido value)
        {
            int id = 0;
            // Returns whatever id the repository reports; the initial 0 is always overwritten.
            id = _concetoImpuestoRetenidoRepository.add(value);
            return id;
        }
        public async Task<int> addAsync(ConceptoImpuestoRetenido value)
        {
            int id = 0;
            id = await this._concetoImpuestoRetenidoRepository.addAsync(value);
            return id;
        }

        


        public bool delete(string Value)
        {
            return _concetoImpuestoRetenidoRepository.delete(Value);
        }

        /// <summary>
        /// Same name as the single-argument delete, but removes by UUID together with procedencia.
        /// </summary>
        public bool delete(string uuid, string procedencia)
        {
            return _concetoImpuestoRetenidoRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        public bool deleteByProcedencia(string procedencia)
        {
            return _concetoImpuestoRetenidoRepository.deleteWhereProcedencia(procedencia);
        }
        public bool deleteAll()
        {
            return _concetoImpuestoRetenidoRepository.deleteAll();
        }
       
        public ConceptoImpuestoRetenidoModel get(string Id)
        {
            var data = _concetoImpuestoRetenidoRepository.findOne(Id);
            return data.MapingEntitiesToModel();
        }

        public IEnumerable<ConceptoImpuestoRetenidoModel> getAll()
        {
            var data = _concetoImpuestoRetenidoRepository.findAll();
            return data.MapingIEnumerableEntitiesToModel();
        }

        public IEnumerable<ConceptoImpuestoRetenidoModel> getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(string UUIDRelacion,
            string UUID, string TipoProcedencia)
        {
            var data = _concetoImpuestoRetenidoRepository.findAnyByUUIRelacionAndUUIDAndProcedencia(UUIDRelacion,UUID, TipoProcedencia);
            return data.MapingIEnumerableEntitiesToModel();
        }

        public List<ConceptoImpuestoRetenidoModel> getListWhereUUIDAndIdConceptoAndTipoProcedencia(string uuid, string idConcepto, string TipoProcedencia)
        {
            // String == is ordinal and case-sensitive, so with uuid "A" and idConcepto "C1", a row
            // with UUID "a" is dropped. ToList loads the full procedencia set before filtering, so
            // the cost grows with all rows of that procedencia.
            var data = getAllProcedenciaCFDI(TipoProcedencia).ToList()
                .Where(retenidoCFDI => retenidoCFDI.UUID == uuid && retenidoCFDI.IdGuidConcepto == idConcepto && retenidoCFDI.Procedencia == TipoProcedencia).ToList();

            return data;
        }
        public IEnumerable<ConceptoImpuestoRetenidoModel> getListWhereUUIDAndIdConceptoAndTipoProcedencia(
            IEnumerable<ConceptoImpuestoRetenidoModel> impuetosRetenidos,
            string uuid, string idConcepto, string TipoProcedencia)
        {
            // Does not touch the repository, and the filter is deferred: it runs only when the
            // result is enumerated, against the caller's sequence at that moment.
            var data = impuetosRetenidos
                .Where(retenidoCFDI => retenidoCFDI.UUID == uuid && retenidoCFDI.IdGuidConcepto == idConcepto && retenidoCFDI.Procedencia == TipoProcedencia);

            return data;
        }

        /// <summary>
        /// Also feeds the list-returning overload above, which filters its result.
        /// </summary>
        public IEnumerable<ConceptoImpuestoRetenidoModel> getAllProcedenciaCFDI(string procedencia)
        {
            var data = this._concetoImpuestoRetenidoRepository.findAllProcedencia(procedencia);
            return data.MapingIEnumerableEntitiesToModel();
        }
    }
}
