/*
 * Declares the operations on Impuesto records. add and addAsync name the entity in full as
 * Common.src.Entidades.Impuesto, while update and the reads use ImpuestoModel. Deletes go by one
 * value, by UUID with procedencia, by procedencia, or all.
 */
using AccesoDatos.Repositorios;
using Common.Contratos;
using Common.Loggin;
using Common.src.Contractos.CRUD;
using Common.src.Contractos.CRUD.Add;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Polly;
using Common.src.Utilerias;
using Negocio.src.Mappers.CFDIApi;
using Polly;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Negocio.src.Contratos
{
    /// <summary>
    /// Contract of ImpuestoService: the public operations its callers use through the interface.
    /// </summary>
    public interface IImpuestoService
    {
        bool update(ImpuestoModel value);
        int add(Common.src.Entidades.Impuesto value);
        Task<int> addAsync(Common.src.Entidades.Impuesto value);
        bool delete(string Value);
        bool delete(string uuid, string procedencia);
        bool deleteByProcedencia(string procedencia);
        bool deleteAll();
        ImpuestoModel get(string Id);
        IEnumerable<ImpuestoModel> getAll();
        /// <summary>
        /// Returns one ImpuestoModel for the UUID and procedencia pair rather than a list, even
        /// though the name says List.
        /// </summary>
        ImpuestoModel getListByUUIDAndProcedenciaCFDI(string uuid, string procedencia);
    }
}
