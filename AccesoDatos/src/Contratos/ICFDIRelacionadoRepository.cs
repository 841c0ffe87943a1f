/*
 * Combines ICRUD_CFDI, IFindListUUIDRelacionAndProcedencia, IFindListProcedencia and IAddAsync for
 * CFDIRelacionado and adds findByUUIDAndProcedencia, which yields a sequence rather than a single
 * record.
 */
using Common.src.Contratos.CRUD;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD.Find;
using Common.src.Entidades;
using System.Collections.Generic;

namespace AccesoDatos.Contratos
{
    public interface ICFDIRelacionadoRepository :
        ICRUD_CFDI<CFDIRelacionado>,
        IFindListUUIDRelacionAndProcedencia<CFDIRelacionado>,
        IFindListProcedencia<CFDIRelacionado>,
        IAddAsync<CFDIRelacionado>
    {
        IEnumerable<CFDIRelacionado> findByUUIDAndProcedencia(string UUID, string procedencia);

    }
}
