/*
 * Stores and queries InstitucionesEducativasPrivadas records through an
 * IInstitucionesEducativasPrivadasRepository and maps entities to
 * InstitucionesEducativasPrivadasModel with the extensions from the
 * Instituciones_Educativas_Privadas mapping namespace. Add, delete, get and update calls pass
 * straight to the repository, and add and addAsync return 0 for a null value. Two helper methods
 * instead filter a model sequence the caller already holds, without touching the repository. Both
 * match on UUID and Procedencia, and one also matches on the concept identifier.
 */
using System.Collections.Generic;
using Common.src.Contractos.CRUD.Add;
using Negocio.src.Contratos;
using System.Data;
using Negocio.src.Mapping.CFDIApi.Instituciones_Educativas_Privadas;
using System.Linq;
using Common.src.Entidades.Instituciones_Educativas_Privadas;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using AccesoDatos.src.Repositorios.Instituciones_Educativas_Privadas;
using AccesoDatos.src.Contratos;
using Common.src.Utilerias;
using Common.src.Model.Instituciones_Educativas_Privadas;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.CFDI.Comprobante
{
    public class InstitucionesEducativasPrivadasService : IInstitucionesEducativasPrivadasService
    {
        private IInstitucionesEducativasPrivadasRepository _InstitucionesEducativasPrivadasRepository;
        /// <summary>
        /// An injected repository takes precedence. Otherwise a concrete
        /// InstitucionesEducativasPrivadasRepository is built from the configuration and the
        /// connection returned by ConexionDbUtils.validarConexion.
        /// </summary>
        public InstitucionesEducativasPrivadasService(IDbConnection connection, Configuracion configuracion, IInstitucionesEducativasPrivadasRepository institucionesEducativasPrivadasRepository = null)
        {
            _InstitucionesEducativasPrivadasRepository = (institucionesEducativasPrivadasRepository != null)? institucionesEducativasPrivadasRepository :
                new InstitucionesEducativasPrivadasRepository(ConexionDbUtils.validarConexion(connection), configuracion);
        }

        /// <summary>
        /// Null input returns 0 without calling the repository; otherwise the repository's returned
        /// id is passed back unchanged.
        /// </summary>
        public int add(InstitucionesEducativasPrivadas value)
        {
            int idReturn = 0;
            if (value != null)
            {
                idReturn = _InstitucionesEducativasPrivadasRepository.add(value);
            }
            return idReturn;
        }

        /// <summary>
        /// Mirrors add: null gives 0 with nothing awaited.
        /// </summary>
        public async Task<int> addAsync(InstitucionesEducativasPrivadas value)
        {
            int id = 0;
            if (value != null)
            {
                id = await _InstitucionesEducativasPrivadasRepository.addAsync(value);
            }
            return id;
        }

        public bool delete(string uuid, string procedencia)
        {
            return _InstitucionesEducativasPrivadasRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        public bool delete(string uuid)
        {
            return _InstitucionesEducativasPrivadasRepository.delete(uuid);
        }

        public bool deleteAll()
        {
            return _InstitucionesEducativasPrivadasRepository.deleteAll();
        }

        public bool deleteByProcedencia(string procedencia)
        {
            return _InstitucionesEducativasPrivadasRepository.deleteWhereProcedencia(procedencia);
        }

        public InstitucionesEducativasPrivadasModel get(string id)
        {
            InstitucionesEducativasPrivadas entitie = _InstitucionesEducativasPrivadasRepository.findOne(id);
            return entitie.MapingEntitiesToModel();
        }

        public IEnumerable<InstitucionesEducativasPrivadasModel> getAll()
        {
            IEnumerable<InstitucionesEducativasPrivadas> entities = _InstitucionesEducativasPrivadasRepository.findAll();
            return entities.MapingIEnumerableEntitiesToModel();
        }

        public IEnumerable<InstitucionesEducativasPrivadasModel> getAllProcedenciaCFDI(string procedencia)
        {
            IEnumerable<InstitucionesEducativasPrivadas> entities = _InstitucionesEducativasPrivadasRepository.findAllProcedencia(procedencia);
            return entities.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// The repository performs the single-record lookup by UUID and procedencia. The entity is
        /// mapped as returned, so what a missing record produces rests with the repository and the
        /// mapping extension.
        /// </summary>
        public InstitucionesEducativasPrivadasModel getListByUUIDAndProcedenciaCFDI(string uuid, string procedencia)
        {
            InstitucionesEducativasPrivadas RetencionIEPSCFDI = _InstitucionesEducativasPrivadasRepository.findAnByUUIDAndProcedencia(uuid, procedencia);
            return RetencionIEPSCFDI.MapingEntitiesToModel();
        }

        public bool update(InstitucionesEducativasPrivadasModel value)
        {
            InstitucionesEducativasPrivadas entitie = value.MapingModelToEntities();
            return _InstitucionesEducativasPrivadasRepository.update(entitie);

        }

        /// <summary>
        /// The uuid argument is compared with UUID, and IdPorCuentaTercero is compared with
        /// IdGuidConcepto.
        /// </summary>
        public IEnumerable<InstitucionesEducativasPrivadasModel> getListWhereUUIDAndIdConceptoAndTipoProcedencia(IEnumerable<InstitucionesEducativasPrivadasModel> impuetosRetenidos, string uuid, string IdPorCuentaTercero, string TipoProcedencia)
        {
            IEnumerable<InstitucionesEducativasPrivadasModel> retenidos = null;
            // Returns a deferred query, not a list. All three string comparisons run each time the
            // result is enumerated, so later changes to the source sequence show up, and no match
            // yields an empty sequence rather than null. Example: with uuid "A",
            // IdPorCuentaTercero "c1" and TipoProcedencia "P", an item with UUID "A",
            // IdGuidConcepto "c2" and Procedencia "P" is left out.
            retenidos = impuetosRetenidos.Where(retenidoCFDI => retenidoCFDI.UUID == uuid &&
            retenidoCFDI.IdGuidConcepto == IdPorCuentaTercero && retenidoCFDI.Procedencia == TipoProcedencia);
            

            return retenidos;

        }

        public InstitucionesEducativasPrivadasModel getListWhereFirstOrDefault(IEnumerable<InstitucionesEducativasPrivadasModel> ListaLeyenda, string uuid, string TipoProcedencia)
        {
            InstitucionesEducativasPrivadasModel LeyendaFiscalCFDI = null;
            // Filters only on UUID and Procedencia and ignores the concept identifier.
            // FirstOrDefault stops at the first match in source order, so when several entries
            // match, only the earliest is returned; no match gives null.
            IEnumerable<InstitucionesEducativasPrivadasModel> Lista = ListaLeyenda.Where(LeyendasFiscalesCFDI => LeyendasFiscalesCFDI.UUID == uuid &&
               TipoProcedencia == LeyendasFiscalesCFDI.Procedencia);

            if (Lista != null)
            {
                LeyendaFiscalCFDI = Lista.FirstOrDefault();
                Lista = null;
            }

            return LeyendaFiscalCFDI;
        }
    }
}
