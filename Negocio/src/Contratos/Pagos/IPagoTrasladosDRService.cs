/*
 * Declares the operations on PagoTrasladosDR records. add and addAsync take the PagoTrasladosDR
 * entity, while update and the reads use PagoTrasladosDRModel. Deletes go by one value, by UUID
 * with procedencia, by procedencia, or all.
 */
using AccesoDatos.src.Contratos;
using AccesoDatos.src.Contratos.Pagos;
using AccesoDatos.src.Repositorios.Pagos;
using Common.src.Entidades;
using Common.src.Model;
using Common.src.Utilerias;
using Negocio.src.Exceptions;
using Negocio.src.Mapping.CFDIApi.Pagos;
using System;
using System.Collections.Generic;
using Common.src.Model.Pago;
using System.Data;
using Common.src.Entidades.Pago;
using System.Threading.Tasks;
using Common.src.Model.Configuraciones;
using Negocio.src.Contratos;

namespace Negocio.src.Contratos.Pagos
{
    /// <summary>
    /// Contract of PagoTrasladosDRService: the public operations its callers use through the interface.
    /// </summary>
    public interface IPagoTrasladosDRService
    {
        bool update(PagoTrasladosDRModel value);
        int add(PagoTrasladosDR value);
        Task<int> addAsync(PagoTrasladosDR value);
        bool delete(string Value);
        bool delete(string uuid, string procedencia);
        bool deleteByProcedencia(string procedencia);
        bool deleteAll();
        PagoTrasladosDRModel get(string Id);
        IEnumerable<PagoTrasladosDRModel> getAll();
        /// <summary>
        /// Returns a sequence rather than one model for the related UUID, the invoice UUID and the
        /// procedencia. An empty result means nothing is stored under those keys.
        /// </summary>
        IEnumerable<PagoTrasladosDRModel> getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(string UUIDRelacion, string UUID, string TipoProcedencia);
    }
}
