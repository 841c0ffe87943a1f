using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.Contractos.CRUD.Add;
using AccesoDatos.Entities.Nomina.Nomina12;
using Common.src.Model.Parametros;
using System.Collections.Generic;

namespace AccesoDatos.Contratos.Nomina.Nomina12
{
    /// <summary>
    /// Segun la norma para la nomina 1.2:  por cada nomina se genera unicamente un nodo SubsidioAlEmpleo el
    /// no contiene relaciones externas
    /// </summary>
    public interface ISubsidioAlEmpleoRepository :
        ICRUD_CFDI<SubsidioAlEmpleo>,
        IFindFirstUUIDRelacionAndUUIDAndProcedencia<SubsidioAlEmpleo>,
        IAddAsync<SubsidioAlEmpleo>
    {       
        /// <summary>
        /// At most one node per payroll, so rows map one to one with matching payrolls.
        /// </summary>
        IEnumerable<SubsidioAlEmpleo> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC");

    }
}
