using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.Contractos.CRUD.Add;
using AccesoDatos.Entities.Nomina.Nomina12;
using Common.src.Model.Parametros;
using System.Collections.Generic;

namespace AccesoDatos.Contratos.Nomina.Nomina12
{
    /// <summary>
    /// Segun la norma para la nomina 1.2:  por cada nomina se genera unicamente un nodo Percepciones el
    /// cual puede contener a varios nodos de tipo percepción
    /// </summary>
    public interface IPercepcionesRepository :
        ICRUD_CFDI<Percepciones>,
        IFindFirstUUIDRelacionAndUUIDAndProcedencia<Percepciones>,
        IFindListProcedencia<Percepciones>,
        IAddAsync<Percepciones>
    {
        
       
        /// <summary>
        /// Returns the single Percepciones node of each payroll that matches the procedencia and
        /// filter.
        /// </summary>
        IEnumerable<Percepciones> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC");

    }
}
