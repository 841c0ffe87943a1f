/*
 * Declares operations on EmpresaModel values, which add, get, getAll, the two async listings and
 * update all use; count and getAllWhereAsync both take a ParametrosBusquedaSQL argument, get is
 * keyed by a string named rfc, and delete by one named Value.
 */
using AccesoDatos.src.Repositorios;
using Common.src.Entidades;
using Common.src.Model;
using Common.src.Model.Parametros;
using Negocio.Contractos;
using Negocio.src.Contratos.Certificados;
using Negocio.src.Contratos.CRUD;
using Negocio.src.Contratos.CRUD.Count;
using Negocio.src.Contratos.CRUD.Find.GetAsync;
using Negocio.src.Helpers;
using Negocio.src.Mapping.EmpresasMap;
using Negocio.src.Servicio.Certificados;
using src.Negocio.Servicio;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Negocio.src.Contratos.Empresas
{
    /// <summary>
    /// Contract of EmpresasService: the public operations its callers use through the interface.
    /// </summary>
    public interface IEmpresasService
    {
        int add(EmpresaModel value);
        int count(ParametrosBusquedaSQL Value);
        bool delete(string Value);
        bool deleteAll();
        EmpresaModel get(string rfc);
        IEnumerable<EmpresaModel> getAll();
        Task<IEnumerable<EmpresaModel>> getAllAsync();
        /// <summary>
        /// Omitted arguments become desde 0, hasta 100 and a null orderBy; C# writes these defaults
        /// into each call made through the interface type, so changing them takes effect only once
        /// callers are recompiled.
        /// </summary>
        Task<IEnumerable<EmpresaModel>> getAllWhereAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL, int desde = 0, int hasta = 100, string orderBy = null);
        bool update(EmpresaModel value);
    }
}
