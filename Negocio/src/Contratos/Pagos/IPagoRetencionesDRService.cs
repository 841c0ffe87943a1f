/*
 * Declares the operations on PagoRetencionesDR records. add and addAsync take the
 * PagoRetencionesDR entity, while update and the reads use PagoRetencionesDRModel. Deletes go by
 * one value, by UUID with procedencia, by procedencia, or all.
 */
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades.Pago;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Pago;
using Common.src.Utilerias;
using Negocio.src.Contratos;
using Negocio.src.Mapping.CFDIApi.Pagos;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Contratos.Pagos
{
    /// <summary>
    /// Contract of PagoRetencionesDRService: the public operations its callers use through the interface.
    /// </summary>
    public interface IPagoRetencionesDRService
    {
        bool update(PagoRetencionesDRModel value);
        int add(PagoRetencionesDR value);
        Task<int> addAsync(PagoRetencionesDR value);
        bool delete(string Value);
        bool delete(string uuid, string procedencia);
        bool deleteByProcedencia(string procedencia);
        bool deleteAll();
        PagoRetencionesDRModel get(string Id);
        IEnumerable<PagoRetencionesDRModel> getAll();
        /// <summary>
        /// As with PagoImpuesto, this returns a sequence for the related UUID, the invoice UUID and
        /// the procedencia, so callers handle zero, one or many matches.
        /// </summary>
        IEnumerable<PagoRetencionesDRModel> getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(string UUIDRelacion, string UUID, string TipoProcedencia);
    }
}
