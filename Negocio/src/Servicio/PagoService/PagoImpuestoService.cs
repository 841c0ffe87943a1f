using AccesoDatos.Repositorios.Pagos;
using AccesoDatos.src.Contratos.Pagos;
using AccesoDatos.src.Repositorios.Pagos;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Entidades.Pago;
using Common.src.Model.Configuraciones;
using Common.src.Model.Pago;
using Common.src.Utilerias;
using Negocio.src.Contratos.Pagos;
using Negocio.Servicio.PagoService;
using Negocio.src.Contratos;
using Negocio.src.Mappers.CFDIApi.Pagos;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using System.Linq;

namespace Negocio.src.Servicio.PagoService
{
    /// <summary>
    /// Payment tax service; it also controls the transferred and withheld tax children that hang
    /// off each payment tax.
    /// </summary>
    public class PagoImpuestoService : IPagoImpuestoService
    {

        private IPagoImpuestos _pagoImpuestoRepository;
        private IPagoImpuestoTrasladadoService _pagoImpuestoTralasladadoService;
        private IPagoImpuestoRetenidoService _pagoImpuestoRetenidoService;

        /// <summary>
        /// Each dependency that is not injected is built on the same validated connection, so the
        /// parent and both child services use one connection.
        /// </summary>
        public PagoImpuestoService(IDbConnection connection, Configuracion configuracion, IPagoImpuestos pagoImpuestoRepository = null, IPagoImpuestoTrasladadoService pagoImpuestoTralasladadoService = null, IPagoImpuestoRetenidoService pagoImpuestoRetenidoService = null)
        {
            this._pagoImpuestoRepository = pagoImpuestoRepository == null ? new PagoImpuestosRepository(ConexionDbUtils.validarConexion(connection), configuracion) : pagoImpuestoRepository;
            this._pagoImpuestoTralasladadoService = pagoImpuestoTralasladadoService == null ? new Negocio.Servicio.PagoService.PagoImpuestoTrasladadoService(ConexionDbUtils.validarConexion(connection), configuracion) : pagoImpuestoTralasladadoService;
            this._pagoImpuestoRetenidoService = pagoImpuestoRetenidoService == null ? new Negocio.Servicio.PagoService.PagoImpuestoRetenidoService(ConexionDbUtils.validarConexion(connection), configuracion) : pagoImpuestoRetenidoService;
        }

        /// <summary>
        /// Actualiza PasoImpuesto
        /// </summary>
        /// <param name="value">Entidad Modelo de PagoImpuesto</param>
        /// <returns>Retorna un valor booleano si fue exitoso, false si no</returns>
        /// <exception cref="System.ArgumentNullException">Exepcion nula</exception>
        public bool update(PagoImpuestoModel value)
        {
            if (value is null) throw new System.ArgumentNullException(nameof(value));
            PagoImpuesto registro = value.MapingModelToEntities();
            return this._pagoImpuestoRepository.update(registro);
        }

        /// <summary>
        /// Agrega PagoImpuesto
        /// </summary>
        /// <param name="value">Entidad de PagoImpuesto</param>
        /// <returns>Retorna un valor entero si fue exitoso, 0 si no</returns>
        public int add(PagoImpuesto value)
        {
            int id = 0;

            // A null value returns 0 without touching the repository, so 0 stands for "not
            // stored".
            if (value is not null)
            {
                id = this._pagoImpuestoRepository.add(value);
            }

            return id;
        }

        /// <summary>
        /// Agrega PagoImpuestoAsync
        /// </summary>
        /// <param name="value">Entidad de PagoImpuesto</param>
        /// <returns>Retorna un valor entero si fue exitoso, 0 si no</returns>
        public async Task<int> addAsync(PagoImpuesto value)
        {
            int id = 0;

            // Same rule as add: null gives 0 and the repository is not called.
            if (value is not null)
            {
                id = await this._pagoImpuestoRepository.addAsync(value);
            }

            return id;
        }

        /// <summary>
        /// Elimina registro PagoImpuesto
        /// </summary>
        /// <param name="Value">Guid del registro</param>
        /// <returns>Retorna un valor booleano si fue exitoso, false si no</returns>
        public bool delete(string Value)
        {
            // Only the parent row is deleted here; its transferred and withheld children are left
            // as they are.
            return this._pagoImpuestoRepository.delete(Value);
        }

        /// <summary>
        /// Elimina registro por UUID de facturas CFDI 
        /// </summary>
        /// <param name="uuid">UUID del CFDI</param>
        /// <param name="procedencia">Procedencia del CFDI</param>
        /// <returns>Retorna un valor booleano si se logro eliminar el registro, retorna false si no se logro eliminar el registro</returns>
        public bool delete(string uuid, string procedencia)
        {
            return this._pagoImpuestoRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        /// <summary>
        /// Elimina registros por procedencia de facturas CFDI 
        /// </summary>
        /// <param name="procedencia">Procedencia del CFDI</param>
        /// <returns>Retorna un valor booleano si se logro eliminar los registros, retorna false si no se logro eliminar los registros</returns>
        public bool deleteByProcedencia(string procedencia)
        {
            // Children are deleted before the parent. Each assignment overwrites the previous result, so only the
            // parent delete decides the result; a failed child delete is not reported.
            bool resultado = false;

            resultado = this._pagoImpuestoRetenidoService.deleteByProcedencia(procedencia);

            resultado = this._pagoImpuestoTralasladadoService.deleteByProcedencia(procedencia);

            resultado = this._pagoImpuestoRepository.deleteWhereProcedencia(procedencia);

            return resultado;
        }

        /// <summary>
        /// Elimina todos los registros de la tabla de PagoImpuesto
        /// </summary>
        /// <returns>Retorna un valor booleano si se logro eliminar los registros, retorna false si no se logro eliminar los registros</returns>
        public bool deleteAll()
        {

            // Children go first here too, and their results are discarded.
            this._pagoImpuestoRetenidoService.deleteAll();

            this._pagoImpuestoTralasladadoService.deleteAll();

            return this._pagoImpuestoRepository.deleteAll();
        }


        /// <summary>
        /// Obtiene el registro PagoImpuesto por medio del Guid
        /// </summary>
        /// <param name="Id">Guid del registro</param>
        /// <returns>Retorna entidad modelo de PagoImpuesto</returns>
        public PagoImpuestoModel get(string Id)
        {
            // When nothing is found, the mapper receives null, so the result depends on how the
            // mapper handles null.
            PagoImpuesto? pagoImpuesto = this._pagoImpuestoRepository.findOne(Id);
            PagoImpuestoModel? model = pagoImpuesto.MapingEntitiesToModel();

            return model;
        }

        /// <summary>
        /// Obtiene todos los registros PagoImpuesto
        /// </summary>
        /// <returns>Retorna una colección de entidades Modelos de PagoImpuesto</returns>
        public IEnumerable<PagoImpuestoModel> getAll()
        {
            IEnumerable<PagoImpuesto>? listPagoImpuesto = this._pagoImpuestoRepository.findAll();
            IEnumerable<PagoImpuestoModel>? IEnuMPagoImpuesto = listPagoImpuesto.MapingIEnumerableEntitiesToModel();
            return IEnuMPagoImpuesto;
        }


        /// <summary>
        /// Obtiene todos los registros PagoImpuesto por UUIDRelacion y UUID de facturas CFDI
        /// </summary>
        /// <param name="UUIDRelacion">Folio fiscal CFDI relacion</param>
        /// <param name="UUID">Folio fiscal CFDI</param>
        /// <param name="TipoProcedencia">Procedencia del CFDI</param>
        /// <returns>Retorna una colección de entidades Modelo de PagoImpuesto</returns>
        public IEnumerable<PagoImpuestoModel> getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(string UUIDRelacion, string UUID, string TipoProcedencia)
        {
            // Always returns a list, never null: empty when the lookup or the mapping yields
            // nothing.
            List<PagoImpuestoModel> listModel = new List<PagoImpuestoModel>();

            IEnumerable<PagoImpuesto>? li = this._pagoImpuestoRepository.findAnyByUUIRelacionAndUUIDAndProcedencia(UUIDRelacion, UUID, TipoProcedencia);
            IEnumerable<PagoImpuestoModel>? IEnuMpagoImpuestoModel = li.MapingIEnumerableEntitiesToModel();

            if (IEnuMpagoImpuestoModel is not null)
            {
                foreach (PagoImpuestoModel item in IEnuMpagoImpuestoModel)
                {
                    // Child rows are keyed by the payment tax Guid in the relation slot, so that
                    // Guid is passed where the parent's UUIDRelacion would go.
                    string iDPago = item.IdGuidPagoImpuesto;

                    IEnumerable<PagoImpuestoTrasladadoModel>? listPagoImpuestosTrasladados = this._pagoImpuestoTralasladadoService.getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(iDPago, UUID, TipoProcedencia);
                    if (listPagoImpuestosTrasladados is not null)
                    {
                        // When the child lookup returns null, the list already on the model is
                        // left untouched.
                        item.PagoImpuestosTrasladados = listPagoImpuestosTrasladados.ToList();
                    }

                    IEnumerable<PagoImpuestoRetenidoModel>? listPagoImpuestosRetenidos = this._pagoImpuestoRetenidoService.getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(iDPago, UUID, TipoProcedencia);
                    if (listPagoImpuestosRetenidos is not null)
                    {
                        item.PagoImpuestosRetenidos = listPagoImpuestosRetenidos.ToList();
                    }

                    listModel.Add(item);
                }
            }

            return listModel;
        }
    }
}
