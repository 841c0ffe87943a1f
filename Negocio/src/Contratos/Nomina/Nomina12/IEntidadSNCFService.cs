/*
 * Declares the operations on payroll 1.2 EntidadSNCF records. add and addAsync take the
 * AccesoDatos entity, named in full, while update and the reads use EntidadSNCFModel. Deletes go
 * by one value, by UUID with procedencia, by procedencia, or all.
 */
using Common.src.Constants;
using Common.src.Model.Nomina._1_2;
using Common.src.Model.Parametros;
using Common.src.Utilerias;
using Negocio.src.Contratos;
using Negocio.src.Contratos.CRUD;
using Negocio.src.Mappers.CFDIApi;
using Negocio.src.Mappers.CFDIApi.Nomina12;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Contratos.Nomina.Nomina12
{
    /// <summary>
    /// Contract of EntidadSNCFService: the public operations its callers use through the interface.
    /// </summary>
    public interface IEntidadSNCFService
    {
        bool update(EntidadSNCFModel value);
        int add(AccesoDatos.Entities.Nomina.Nomina12.EntidadSNCF value);
        Task<int> addAsync(AccesoDatos.Entities.Nomina.Nomina12.EntidadSNCF value);
        bool delete(string Value);
        bool delete(string uuid, string procedencia);
        bool deleteByProcedencia(string procedencia);
        bool deleteAll();
        EntidadSNCFModel get(string Id);
        IEnumerable<EntidadSNCFModel> getAll();
        /// <summary>
        /// Returns one model, not a list, for the related UUID, the invoice UUID and the
        /// procedencia.
        /// </summary>
        EntidadSNCFModel getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(string UUIDRelacion, string UUID, string TipoProcedencia);
    }
}
