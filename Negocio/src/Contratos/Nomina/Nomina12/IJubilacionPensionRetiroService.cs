/*
 * Declares the JubilacionPensionRetiro contract for Nomina12, adding a procedencia listing to the
 * CFDI, temp, uuid-relation and async-add interfaces.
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
    public interface IJubilacionPensionRetiroService :
        IMasterService_CFDI<JubilacionPensionRetiro, JubilacionPensionRetiroModel>,
        IMasterServiceTemp<JubilacionPensionRetiro, JubilacionPensionRetiroModel>, IGetUUIDRelacionUUIDProcedencia<JubilacionPensionRetiroModel>,
        IAddAsync<JubilacionPensionRetiro>
    {
        /// <summary>
        /// Procedencia is a string, passed together with the ParametrosBusquedaSQL filter.
        /// </summary>
        IEnumerable<JubilacionPensionRetiroModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL);
    }
}
