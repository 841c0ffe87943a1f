/*
 * Declares the InteresesHipotecario repository contract, made of CFDI and generic CRUD,
 * first-match lookup by UUID and procedencia, procedencia listing and async add.
 */
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.Entidades.Retenciones;
using Common.src.Model.Parametros;
using System.Collections.Generic;

namespace AccesoDatos.src.Contratos.Retencion
{
    public interface IInteresesHipotecariosRepository : ICRUD_CFDI<InteresesHipotecario>, ICRUD<InteresesHipotecario>, IFindFirstUUIDAndProcedencia<InteresesHipotecario>, IFindListProcedencia<InteresesHipotecario>, IAddAsync<InteresesHipotecario>
    {
        /// <summary>
        /// Ordering is ascending unless the caller passes another orderBy value.
        /// </summary>
        IEnumerable<InteresesHipotecario> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC");
    }
}
