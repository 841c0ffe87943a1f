/*
 * Declares the operations on payroll 1.1 Deducciones records. add and addAsync take the
 * Deducciones entity, while update and the reads use DeduccionesModel. Deletes go by one value, by
 * UUID with procedencia, by procedencia, or all.
 */
using Common.src.Model.Nomina._1_1;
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

namespace Negocio.src.Contratos.Nomina.Nomina11
{
    /// <summary>
    /// Contract of the Nómina 1.1 DeduccionesService: the public operations its callers use through the interface.
    /// </summary>
    public interface IDeduccionesService
    {
        bool update(DeduccionesModel value);
        int add(Deducciones value);
        Task<int> addAsync(Deducciones value);
        bool delete(string Value);
        bool delete(string uuid, string procedencia);
        bool deleteByProcedencia(string procedencia);
        bool deleteAll();
        DeduccionesModel get(string Id);
        IEnumerable<DeduccionesModel> getAll();
        /// <summary>
        /// The return type is nullable, so an implementation may return null when nothing matches
        /// the related UUID, the invoice UUID and the procedencia. Callers must check before use.
        /// </summary>
        DeduccionesModel? getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(string UUIDRelacion, string UUID, string TipoProcedencia);
        /// <summary>
        /// Lists every model stored under one procedencia, with no UUID filter.
        /// </summary>
        IEnumerable<DeduccionesModel> getAllProcedenciaCFDI(string procedencia);
    }
}
