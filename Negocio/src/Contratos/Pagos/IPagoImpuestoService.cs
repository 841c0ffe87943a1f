/*
 * Declares the operations on PagoImpuesto records. add and addAsync take the PagoImpuesto entity,
 * while update and the reads use PagoImpuestoModel. Deletes go by one value, by UUID with
 * procedencia, by procedencia, or all.
 */
using AccesoDatos.Repositorios.Pagos;
using AccesoDatos.src.Contratos.Pagos;
using AccesoDatos.src.Repositorios.Pagos;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Entidades.Pago;
using Common.src.Model.Configuraciones;
using Common.src.Model.Pago;
using Common.src.Utilerias;
using Negocio.Servicio.PagoService;
using Negocio.src.Contratos;
using Negocio.src.Mappers.CFDIApi.Pagos;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using System.Linq;

namespace Negocio.src.Contratos.Pagos
{
    /// <summary>
    /// Contract of PagoImpuestoService: the public operations its callers use through the interface.
    /// </summary>
    public interface IPagoImpuestoService
    {
        bool update(PagoImpuestoModel value);
        int add(PagoImpuesto value);
        Task<int> addAsync(PagoImpuesto value);
        bool delete(string Value);
        bool delete(string uuid, string procedencia);
        bool deleteByProcedencia(string procedencia);
        bool deleteAll();
        PagoImpuestoModel get(string Id);
        IEnumerable<PagoImpuestoModel> getAll();
        /// <summary>
        /// Unlike the single-model lookups of the other contracts, this returns a sequence for the
        /// related UUID, the invoice UUID and the procedencia. Callers must handle zero, one or
        /// many matches.
        /// </summary>
        IEnumerable<PagoImpuestoModel> getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(string UUIDRelacion, string UUID, string TipoProcedencia);
    }
}
