/*
 * Declares the SubsidioAlEmpleo contract for Nomina12: CFDI, temp, uuid-relation and async-add
 * interfaces plus one procedencia listing.
 */
using Common.src.Contractos.CRUD.Add;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Nomina._1_2;
using Negocio.src.Contratos.CRUD;

using System.Collections.Generic;
using AccesoDatos.Entities.Nomina.Nomina12;
using Common.src.Model.Parametros;

namespace Negocio.src.Contratos.Nomina.Nomina12
{
    public interface ISubsidioAlEmpleoService :
        IMasterService_CFDI<SubsidioAlEmpleo, SubsidioAlEmpleoModel>,
        IMasterServiceTemp<SubsidioAlEmpleo, SubsidioAlEmpleoModel>, IGetUUIDRelacionUUIDProcedencia<SubsidioAlEmpleoModel>,
        IAddAsync<SubsidioAlEmpleo>
    {
        /// <summary>
        /// Procedencia is a string, paired with the search parameters.
        /// </summary>
        IEnumerable<SubsidioAlEmpleoModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL);
    }
}
