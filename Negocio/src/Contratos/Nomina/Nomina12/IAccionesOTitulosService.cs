/*
 * Declares the AccionTitulo contract for Nomina12, adding one procedencia listing to the CFDI,
 * temp, uuid-relation and async-add interfaces.
 */
using Common.src.Contractos.CRUD.Add;
using Common.src.Model.Nomina._1_2;
using Negocio.src.Contratos.CRUD;

using System.Collections.Generic;
using AccesoDatos.Entities.Nomina.Nomina12;
using Common.src.Model.Parametros;

namespace Negocio.src.Contratos.Nomina.Nomina12
{
    public interface IAccionesOTitulosService :
        IMasterService_CFDI<AccionTitulo,
        AccionTituloModel>,
        IMasterServiceTemp<AccionTitulo,
        AccionTituloModel>, IGetUUIDRelacionUUIDProcedencia<AccionTituloModel>,
        IAddAsync<AccionTitulo>
    {
        /// <summary>
        /// Takes procedencia as a string beside the search parameters.
        /// </summary>
        IEnumerable<AccionTituloModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL);
    }
}
