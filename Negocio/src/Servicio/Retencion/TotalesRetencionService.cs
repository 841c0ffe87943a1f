/*
 * Gives the business layer access to retention totals records. Storage, lookup and deletion are
 * passed to a totals repository, and returned entities are turned into models by mapping
 * extensions. The repository is fixed at construction and shared by every method; the service
 * holds no other state. Reads by id, by procedencia, or by UUID plus procedencia go straight to
 * the repository and map the result, while one helper filters a list the caller already holds.
 */
using AccesoDatos.src.Contratos.Retencion;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Entidades.Retenciones;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Common.src.Model.Retencion;
using Common.src.Utilerias;
using Negocio.src.Contratos;
using Negocio.src.Contratos.CRUD.Find;
using Negocio.src.Contratos.Retencion;
using Negocio.src.Mapping.Retencion;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.Retencion
{
    public class TotalesRetencionService : ITotalesRetencionService, IMasterService_CFDI<TotalesRetencion, TotalesRetencionModel>, IMasterServiceTemp<TotalesRetencion, TotalesRetencionModel>, IGetUUIDTipoProcedencia<TotalesRetencionModel>, IGetListWhereProcedencia<TotalesRetencionModel>, IAddAsync<TotalesRetencion>
    {
        /// <summary>
        /// Every operation goes through this single repository, which is set once in the
        /// constructor and never replaced.
        /// </summary>
        private readonly ITotalesRetencionRepository _totalesRepository;

        public TotalesRetencionService(IDbConnection connection, Configuracion configuracion, ITotalesRetencionRepository totalRepository = null)
        {
            // A supplied repository takes precedence, and because of the null-coalescing operator
            // the connection is only validated when no repository is passed and a default one must
            // be built.
            _totalesRepository = totalRepository ?? new AccesoDatos.src.Repositorios.Retencion.TotalesRetencionRepository(ConexionDbUtils.validarConexion(connection), configuracion);
        }

        public int add(TotalesRetencion value)
        {
            var id = 0;
            // A null value never reaches the repository and yields an id of 0; otherwise the
            // repository's returned id is passed back.
            if (value != null)
            {
                id = _totalesRepository.add(value);
            }
            return id;
        }

        public async Task<int> addAsync(TotalesRetencion value)
        {
            var id = 0;
            // Same null rule as add: the task completes with 0 and no repository call is made.
            if (value != null)
            {
                id = await _totalesRepository.addAsync(value);
            }
            return id;
        }

        public bool delete(string uuid, string procedencia)
        {
            // Removes only rows matching both the UUID and the procedencia, whereas the
            // single-argument overload matches on the UUID alone.
            return _totalesRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        public bool delete(string uuid)
        {
            return _totalesRepository.delete(uuid);
        }

        public bool deleteAll()
        {
            return _totalesRepository.deleteAll();
        }

        public bool deleteByProcedencia(string procedencia)
        {
            return _totalesRepository.deleteWhereProcedencia(procedencia);
        }

        public TotalesRetencionModel get(string id)
        {
            var totales = _totalesRepository.findOne(id);
            return totales.MapingEntitiesToModel();
        }

        public IEnumerable<TotalesRetencionModel> getAll()
        {
            var totales = _totalesRepository.findAll();
            return totales.MapingIEnumerableEntitiesToModel();
        }

        public IEnumerable<TotalesRetencionModel> getAllProcedenciaCFDI(string procedencia)
        {
            var totales = _totalesRepository.findAllProcedencia(procedencia);
            return totales.MapingIEnumerableEntitiesToModel();
        }

        public IEnumerable<TotalesRetencionModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            // The sort direction is always ascending; callers cannot change it through this
            // method.
            var totales = _totalesRepository.findAllProcedenciaFull(procedencia, ParametrosBusquedaSQL, "ASC");
            return totales.MapingIEnumerableEntitiesToModel();
        }

        public TotalesRetencionModel getListByUUIDAndProcedenciaCFDI(string uuid, string procedencia)
        {
            var totales = _totalesRepository.findAnByUUIDAndProcedencia(uuid, procedencia);
            return totales.MapingEntitiesToModel();
        }

        public TotalesRetencionModel getListWhereFirstOrDefault(IEnumerable<TotalesRetencionModel> totalesRetencion, string uuid, string TipoProcedencia)
        {
            TotalesRetencionModel totalesRetencionModel = null;
            if (totalesRetencion != null)
            {
                // Filters the given list in memory with no repository call. For entries (A, X),
                // (A, Y) and (B, X), with uuid A and procedencia Y, the second entry is returned.
                // If nothing matches or the list is null, the result is null. If several entries
                // match, the first in enumeration order is returned.
                var periodoRetencionModel = totalesRetencion.Where(periodoRet => periodoRet.UUID == uuid && TipoProcedencia == periodoRet.Procedencia);
                if (periodoRetencionModel != null)
                {
                    totalesRetencionModel = periodoRetencionModel.FirstOrDefault();
                }
            }
            return totalesRetencionModel;

        }

        /// <summary>
        /// The repository has no update, as for the other retention complements.
        /// </summary>
        public bool update(TotalesRetencionModel value)
        {
            throw new System.NotSupportedException();
        }
    }
}
