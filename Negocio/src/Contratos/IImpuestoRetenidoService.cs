/*
 * Declares the operations on ImpuestosRetenidos records. add and addAsync take the entity, while
 * update and the reads use ImpuestosRetenidosModel. Deletes go by one value, by UUID with
 * procedencia, by procedencia, or all.
 */
using Common.Contratos;
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Negocio.src.Mappers.CFDIApi;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Contratos
{
    /// <summary>
    /// Contract of ImpuestoRetenidoService: the public operations its callers use through the interface.
    /// </summary>
    public interface IImpuestoRetenidoService
    {
        bool update(ImpuestosRetenidosModel value);
        int add(ImpuestosRetenidos value);
        Task<int> addAsync(ImpuestosRetenidos value);
        bool delete(string Value);
        bool delete(string uuid, string procedencia);
        bool deleteByProcedencia(string procedencia);
        bool deleteAll();
        ImpuestosRetenidosModel get(string Id);
        IEnumerable<ImpuestosRetenidosModel> getAll();
        /// <summary>
        /// Looks up by three keys (a related UUID, the invoice UUID and the procedencia) and
        /// returns a sequence, so callers handle zero, one or many matches.
        /// </summary>
        IEnumerable<ImpuestosRetenidosModel> getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(string UUIDRelacion , string UUID, string TipoProcedencia);
    }
}
