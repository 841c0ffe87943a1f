using Common.src.Model.Nomina._1_1;
using Negocio.src.Contratos.Nomina.Nomina11;
using Negocio.Servicio.NominaService.Nomina12;
using Negocio.src.Mappers.CFDIApi.Nomina11;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Utilerias;
using Negocio.src.Contratos.CRUD;
using Negocio.src.Contratos;
using AccesoDatos.Entities.Nomina.Nomina11;
using AccesoDatos.Contratos.Nomina.Nomina11;
using AccesoDatos.Repositorios.Nomina.Nomina11;
using Common.src.Model.Configuraciones;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.NominaService.Nomina11
{
    /// <summary>
    /// Service for the version 1.1 payroll deductions header; the individual deductions are stored
    /// as children through the deduction service.
    /// </summary>
    public class DeduccionesService : IDeduccionesService
    {
        private IDeduccionesRepository _deduccionesRepository;
        private IDeduccionService _deduccionService;

        public DeduccionesService(IDbConnection connection, Configuracion configuracion, IDeduccionesRepository deduccionesRepository = null, IDeduccionService deduccionService = null)
        {
            // Both dependencies that are not injected are built on the same validated connection.
            this._deduccionesRepository = deduccionesRepository == null ? new DeduccionesRepository(ConexionDbUtils.validarConexion(connection), configuracion) : deduccionesRepository;
            this._deduccionService = deduccionService == null ? new DeduccionService(ConexionDbUtils.validarConexion(connection), configuracion) : deduccionService;
        }

        /// <summary>
        /// Actualiza Deducciones
        /// </summary>
        /// <param name="value">Entidad Modelo de Deducciones</param>
        /// <returns>Retorna un valor booleano si fue exitoso, false si no</returns>
        /// <exception cref="System.ArgumentNullException">Exepcion nula</exception>
        public bool update(DeduccionesModel value)
        {
            if (value is null) throw new System.ArgumentNullException(nameof(value));
            Deducciones deduccionesEntity = value.MapingModelToEntities();
            return this._deduccionesRepository.update(deduccionesEntity);
        }

        /// <summary>
        /// Agrega Deducciones
        /// </summary>
        /// <param name="value">Entidad Entities de Deducciones</param>
        /// <returns>Retorna siempre 0</returns>
        /// <exception cref="System.ArgumentNullException">Exepcion nula</exception>
        public int add(Deducciones value)
        {
            // Unlike PagoImpuestoService, null throws here instead of returning 0.
            if (value is null) throw new System.ArgumentNullException(nameof(value));
            int id = 0;

            // The repository's id is discarded, so callers always get 0 and cannot use this value
            // to tell whether the insert worked.
            this._deduccionesRepository.add(value);

            return id;
        }

        /// <summary>
        /// Agrega Deducciones de forma asincrona
        /// </summary>
        /// <param name="value">Entidad entities de Deducciones</param>
        /// <returns>Retorna siempre 0</returns>
        /// <exception cref="System.ArgumentNullException">Exepcion nula</exception>
        public async Task<int> addAsync(Deducciones value)
        {
            if (value is null) throw new System.ArgumentNullException(nameof(value));
            int id = 0;

            // As in add, the awaited id is dropped and 0 is returned.
            await this._deduccionesRepository.addAsync(value);

            return id;
        }

        /// <summary>
        /// Elimina registro de Deducciones
        /// </summary>
        /// <param name="Value">Guid del registro</param>
        /// <returns>Retorna un valor booleano si fue exitoso, false si no</returns>
        public bool delete(string Value)
        {
            // Only the header row is deleted; its deduction children are left as they are.
            return this._deduccionesRepository.delete(Value);
        }

        /// <summary>
        /// Elimina registro por UUID de facturas CFDI 
        /// </summary>
        /// <param name="uuid">UUID del CFDI</param>
        /// <param name="procedencia">Procedencia del CFDI</param>
        /// <returns>Retorna un valor booleano si se logro eliminar el registro, retorna false si no se logro eliminar el registro</returns>
        public bool delete(string uuid, string procedencia)
        {
            // Children are not touched by this delete either.
            return this._deduccionesRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        /// <summary>
        /// Elimina registros por procedencia de facturas CFDI 
        /// </summary>
        /// <param name="procedencia">Procedencia del CFDI</param>
        /// <returns>Retorna un valor booleano si se logro eliminar los registros, retorna false si no se logro eliminar los registros</returns>
        public bool deleteByProcedencia(string procedencia)
        {
            // Children are deleted before the header. The result is overwritten, so only the header delete
            // decides the result.
            bool resultado = false;

            resultado = this._deduccionService.deleteByProcedencia(procedencia);

            resultado = this._deduccionesRepository.deleteWhereProcedencia(procedencia);

            return resultado;
        }

        /// <summary>
        /// Elimina todos los registros de la tabla de Deducciones
        /// </summary>
        /// <returns>Retorna un valor booleano si se logro eliminar los registros, retorna false si no se logro eliminar los registros</returns>
        public bool deleteAll()
        {
            bool resultado = false;

            // The child result is overwritten; only the header's deleteAll result is returned.
            resultado = this._deduccionService.deleteAll();

            resultado = this._deduccionesRepository.deleteAll();

            return resultado;
        }


        /// <summary>
        /// Obtiene el registro de Deducciones por medio del Guid
        /// </summary>
        /// <param name="Id">Guid del registro</param>
        /// <returns>Retorna entidad modelo de Deducciones</returns>
        public DeduccionesModel get(string Id)
        {
            Deducciones Deducciones = this._deduccionesRepository.findOne(Id);
            // When no record is found, the mapper receives null.
            DeduccionesModel DeduccionesModel = Deducciones.MapingEntitiesToModel();

            return DeduccionesModel;
        }

        /// <summary>
        /// Obtiene todos los registros de Deducciones
        /// </summary>
        /// <returns>Retorna una colección de entidades Modelos de Deducciones</returns>
        public IEnumerable<DeduccionesModel> getAll()
        {
            IEnumerable<Deducciones> listDeducciones = this._deduccionesRepository.findAll();
            IEnumerable<DeduccionesModel> IEnumDeducciones = listDeducciones.MapingIEnumerableEntitiesToModel();
            return IEnumDeducciones;
        }

        /// <summary>
        /// Obtiene el registro de Deducciones por UUIDRelacion y UUID de facturas CFDI
        /// </summary>
        /// <param name="UUIDRelacion">Folio fiscal CFDI relacion</param>
        /// <param name="UUID">Folio fiscal CFDI</param>
        /// <param name="TipoProcedencia">Procedencia del CFDI</param>
        /// <returns>Retorna entidad Modelo de Deducciones o nulo si no existe el registro</returns>
        public DeduccionesModel? getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(string UUIDRelacion, string UUID, string TipoProcedencia)
        {
            Deducciones? li = this._deduccionesRepository.findByUUIRelacionAndUUIDAndProcedencia(UUIDRelacion, UUID, TipoProcedencia);
            // Returns null when there is no header, and the children are not queried.
            DeduccionesModel? model = li.MapingEntitiesToModel();

            if (model is not null)
            {
                // Children are looked up by the header Guid in the relation slot, not by the
                // caller's UUIDRelacion.
                string iDGlobal = model.IdGuidDeducciones;

                IEnumerable<DeduccionModel>? listDeducciones = this._deduccionService.getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(iDGlobal, UUID, TipoProcedencia);
                if (listDeducciones is not null)
                {
                    // An empty or null child list leaves model.Deducciones as the mapper set it.
                    if (listDeducciones.Count() > 0)
                    {
                        model.Deducciones = listDeducciones.ToList();
                    }
                }


            }

            return model;
        }

        /// <summary>
        /// Obtiene todos los registros de Deducciones por procedencia de facturas CFDI
        /// </summary>
        /// <param name="procedencia">Procedencia del CFDI</param>
        /// <returns>Retorna una colección de entidades Modelo de Deducciones</returns>
        public IEnumerable<DeduccionesModel> getAllProcedenciaCFDI(string procedencia)
        {
            // Only the header rows are returned; the Deducciones lists are not filled here.
            IEnumerable<Deducciones> listDeducciones = this._deduccionesRepository.findAllProcedencia(procedencia);
            IEnumerable<DeduccionesModel> IEnumDeducciones = listDeducciones.MapingIEnumerableEntitiesToModel();
            return IEnumDeducciones;
        }
    }
}
