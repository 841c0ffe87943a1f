/*
 * Declares the ServiciosPlataformasTecnologica repository contract: CFDI and generic CRUD,
 * first-match lookup by UUID and procedencia, procedencia listing and async add, plus a
 * procedencia search driven by ParametrosBusquedaSQL.
 */
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.Entidades.Retenciones;
using Common.src.Model.Parametros;
using System.Collections.Generic;

namespace AccesoDatos.src.Contratos.Retencion
{
    public interface IServiciosPlataformasTecnologicasRepository : ICRUD_CFDI<ServiciosPlataformasTecnologica>, ICRUD<ServiciosPlataformasTecnologica>, IFindFirstUUIDAndProcedencia<ServiciosPlataformasTecnologica>, IFindListProcedencia<ServiciosPlataformasTecnologica>, IAddAsync<ServiciosPlataformasTecnologica>
    {
        IEnumerable<ServiciosPlataformasTecnologica> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC");
    }
}
