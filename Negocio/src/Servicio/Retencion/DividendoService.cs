/*
 * Handles Dividendo retention records through one repository and returns them as DividendoModel
 * via the mapping extensions. add and the delete variants forward straight to the repository. Each
 * read maps the entity or list it gets back. The default repository is built from a validated
 * connection only when the caller injects none, and update always throws.
 */
using AccesoDatos.src.Contratos.Retencion;
using AccesoDatos.src.Repositorios.Retencion;
using Common.src.Entidades.Retenciones;
using Common.src.Model.Configuraciones;
using Common.src.Model.Retencion;
using Common.src.Utilerias;
using Negocio.src.Contratos.CRUD.Find;
using Negocio.src.Contratos.Retencion;
using Negocio.src.Mapping.Retencion;
using Polly.Retry;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.Retencion
{
    public class DividendoService : IDividendoService
    {
        /// <summary>
        /// This repository is the only data access the class uses.
        /// </summary>
        private readonly IDividendoRepository _dividendoRepository;

        public DividendoService(IDbConnection connection, Configuracion configuracion,
            IDividendoRepository dividendoRepository = null)
        {
            // The validated connection and the configuration feed the default repository, while an
            // injected one replaces it entirely.
            _dividendoRepository = dividendoRepository ?? new DividendoRepository(ConexionDbUtils.validarConexion(connection), configuracion);
        }

        public int add(Dividendo value)
        {
            int id = 0;
            // Returns 0 for a null Dividendo without calling the repository.
            if (value != null)
            {
                id = _dividendoRepository.add(value);
            }
            return id;
        }

        public async Task<int> addAsync(Dividendo value)
        {
            int id = 0;
            if (value != null)
            {
                // Same null check as add, awaited, with 0 returned when value is null.
                id = await _dividendoRepository.addAsync(value);
            }
            return id;
        }

        public bool delete(string uuid, string procedencia)
        {
            // Deletes by the pair of uuid and procedencia, unlike delete(uuid).
            return _dividendoRepository.deleteWhereUUIDAndProcedencia(uuid,procedencia);
        }

        public bool delete(string uuid)
        {
            return _dividendoRepository.delete(uuid);
        }

        public bool deleteAll()
        {
            return _dividendoRepository.deleteAll();
        }

        public bool deleteByProcedencia(string procedencia)
        {
            return _dividendoRepository.deleteWhereProcedencia(procedencia);
        }

        public DividendoModel get(string id)
        {

            Dividendo dividendos = _dividendoRepository.findOne(id);
            return dividendos.MapingEntitiesToModel();
        }

        public IEnumerable<DividendoModel> getAll()
        {
            IEnumerable<Dividendo> dividendos = _dividendoRepository.findAll();
            return dividendos.MapingIEnumerableEntitiesToModel();
        }

        public IEnumerable<DividendoModel> getAllProcedenciaCFDI(string procedencia)
        {
            IEnumerable<Dividendo> dividendos = _dividendoRepository.findAllProcedencia(procedencia);
            return dividendos.MapingIEnumerableEntitiesToModel();
        }

        public IEnumerable<DividendoModel> getAllProcedenciaCFDIFull(string procedencia, Common.src.Model.Parametros.ParametrosBusquedaSQL ParametrosBusquedaSQL )
        {
            // The search parameters pass through unchanged, with ascending order fixed.
            IEnumerable<Dividendo> dividendos  = _dividendoRepository.findAllProcedenciaFull(procedencia, ParametrosBusquedaSQL, "ASC");
            return dividendos.MapingIEnumerableEntitiesToModel();
        }

        public DividendoModel getListByUUIDAndProcedenciaCFDI(string uuid, string procedencia)
        {
            var dividendos = _dividendoRepository.findAnByUUIDAndProcedencia(uuid,procedencia);
            return dividendos.MapingEntitiesToModel();
        }

        /// <summary>
        /// Looks in a list the caller supplies and returns the first DividendoModel whose UUID and
        /// Procedencia equal the arguments under ordinal, case-sensitive comparison. It returns
        /// null when the list is null or has no match.
        /// </summary>
        public DividendoModel getListWhereFirstOrDefault(IEnumerable<DividendoModel> dividendos, string uuid, string TipoProcedencia)
        {

            DividendoModel where = null;
            if (dividendos != null)
            {
                IEnumerable<DividendoModel> list = dividendos.Where(periodoRet => periodoRet.UUID == uuid && TipoProcedencia == periodoRet.Procedencia);
                if (list != null)
                {
                    where = list.FirstOrDefault();
                }
            }
            return where;
        }

        public bool update(DividendoModel value)
        {
            // Throws NotSupportedException on every call.
            throw new NotSupportedException();
        }
    }
}
