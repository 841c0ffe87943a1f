/*
 * Gives the business layer access to DetalleDelServicio retention details through a single
 * repository. It adds and deletes entities directly and maps what it reads into
 * DetalleDelServicioModel using the retention mapping extensions. When no repository is supplied,
 * the constructor creates the default one from a validated connection and the configuration.
 * update is not supported and always throws.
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
    public class DetallesDelServicioService : IDetallesDelServicioService
    {
        /// <summary>
        /// Every data operation in this class goes through this repository.
        /// </summary>
        private readonly IDetallesDelServicioRepository _detallesDelServicioRepository;

        public DetallesDelServicioService(IDbConnection connection, Configuracion configuracion,
            IDetallesDelServicioRepository detallesDelServicioRepository = null)
        {
            // ConexionDbUtils.validarConexion only runs when the default repository has to be
            // built, and an injected repository skips it.
            _detallesDelServicioRepository = detallesDelServicioRepository ?? new DetallesDelServicioRepository(ConexionDbUtils.validarConexion(connection), configuracion);
        }

        public int add(DetalleDelServicio value)
        {
            int id = 0;
            // If value is null the repository is not called and the returned id stays 0.
            if (value != null)
            {
                id = _detallesDelServicioRepository.add(value);
            }
            return id;
        }

        public async Task<int> addAsync(DetalleDelServicio value)
        {
            int id = 0;
            if (value != null)
            {
                // The asynchronous path keeps the same rule: a null value yields 0 without
                // touching the repository.
                id = await _detallesDelServicioRepository.addAsync(value);
            }
            return id;
        }

        public bool delete(string uuid, string procedencia)
        {
            // Narrows the delete to the given uuid and procedencia, whereas delete(uuid) matches
            // on uuid alone.
            return _detallesDelServicioRepository.deleteWhereUUIDAndProcedencia(uuid,procedencia);
        }

        public bool delete(string uuid)
        {
            return _detallesDelServicioRepository.delete(uuid);
        }

        public bool deleteAll()
        {
            return _detallesDelServicioRepository.deleteAll();
        }

        public bool deleteByProcedencia(string procedencia)
        {
            // Removes every row of the given procedencia, whatever its uuid.
            return _detallesDelServicioRepository.deleteWhereProcedencia(procedencia);
        }

        public DetalleDelServicioModel get(string id)
        {

            DetalleDelServicio detalles = _detallesDelServicioRepository.findOne(id);
            return detalles.MapingEntitiesToModel();
        }

        public IEnumerable<DetalleDelServicioModel> getAll()
        {
            IEnumerable<DetalleDelServicio> detalles = _detallesDelServicioRepository.findAll();
            return detalles.MapingIEnumerableEntitiesToModel();
        }

        public IEnumerable<DetalleDelServicioModel> getAllProcedenciaCFDI(string procedencia)
        {
            IEnumerable<DetalleDelServicio> detalles = _detallesDelServicioRepository.findAllProcedencia(procedencia);
            return detalles.MapingIEnumerableEntitiesToModel();
        }

        public IEnumerable<DetalleDelServicioModel> getAllProcedenciaCFDIFull(string procedencia, Common.src.Model.Parametros.ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            // "ASC" is fixed as the order, and only procedencia and the search parameters come
            // from the caller.
            IEnumerable<DetalleDelServicio> detalles = _detallesDelServicioRepository.findAllProcedenciaFull(procedencia, ParametrosBusquedaSQL, "ASC");
            return detalles.MapingIEnumerableEntitiesToModel();
        }

        public DetalleDelServicioModel getListByUUIDAndProcedenciaCFDI(string uuid, string procedencia)
        {
            var detalles = _detallesDelServicioRepository.findAnByUUIDAndProcedencia(uuid,procedencia);
            return detalles.MapingEntitiesToModel();
        }

        /// <summary>
        /// Filters an in-memory sequence with no query. It returns null for a null sequence or when
        /// no element has both the same UUID and the same Procedencia.
        /// </summary>
        public DetalleDelServicioModel getListWhereFirstOrDefault(IEnumerable<DetalleDelServicioModel> detalles, string uuid, string TipoProcedencia)
        {

            DetalleDelServicioModel where = null;
            if (detalles != null)
            {
                // Comparison is exact ordinal string equality, and FirstOrDefault keeps the
                // earliest match in enumeration order.
                IEnumerable<DetalleDelServicioModel> list = detalles.Where(periodoRet => periodoRet.UUID == uuid && TipoProcedencia == periodoRet.Procedencia);
                if (list != null)
                {
                    where = list.FirstOrDefault();
                }
            }
            return where;
        }

        public bool update(DetalleDelServicioModel value)
        {
            // Always throws NotSupportedException.
            throw new NotSupportedException();
        }
    }
}
