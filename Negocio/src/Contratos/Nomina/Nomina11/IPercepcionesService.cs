/*
 * Declares the operations on payroll 1.1 Percepciones records, in the same shape as the
 * Deducciones contract. add and addAsync take the entity, update and the reads use
 * PercepcionesModel, and deletes go by one value, by UUID with procedencia, by procedencia, or
 * all.
 */
using AccesoDatos.Contratos.Nomina.Nomina11;
using AccesoDatos.Entities.Nomina.Nomina11;
using AccesoDatos.Repositorios.Nomina.Nomina11;
using Common.src.Contractos.CRUD.Add;
using Common.src.Model.Configuraciones;
using Common.src.Model.Nomina._1_1;
using Common.src.Utilerias;
using Negocio.src.Contratos.CRUD;
using Negocio.src.Contratos.CRUD.Find;
using Negocio.src.Mappers.CFDIApi.Nomina11;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Contratos.Nomina.Nomina11
{
    /// <summary>
    /// Contract of the Nómina 1.1 PercepcionesService: the public operations its callers use through the interface.
    /// </summary>
    public interface IPercepcionesService
    {
        bool update(PercepcionesModel value);
        int add(Percepciones value);
        Task<int> addAsync(Percepciones value);
        bool delete(string Value);
        bool delete(string uuid, string procedencia);
        bool deleteByProcedencia(string procedencia);
        bool deleteAll();
        PercepcionesModel get(string Id);
        IEnumerable<PercepcionesModel> getAll();
        /// <summary>
        /// Returns a single model for the three keys. Unlike the Deducciones lookup, it is not
        /// marked nullable.
        /// </summary>
        PercepcionesModel getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(string UUIDRelacion, string UUID, string TipoProcedencia);
        IEnumerable<PercepcionesModel> getAllProcedenciaCFDI(string procedencia);
    }
}
