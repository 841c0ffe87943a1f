/*
 * Declares the SeparacionIndemnizacion contract for Nomina12 as a partial interface, adding a
 * procedencia listing to the CFDI, temp, uuid-relation and async-add interfaces.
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
    public partial interface ISeparacionIndemnizacionService :
        IMasterService_CFDI<SeparacionIndemnizacion, SeparacionIndemnizacionModel>,
        IMasterServiceTemp<SeparacionIndemnizacion, SeparacionIndemnizacionModel>, IGetUUIDRelacionUUIDProcedencia<SeparacionIndemnizacionModel>,
        IAddAsync<SeparacionIndemnizacion>
    {
        /// <summary>
        /// Takes procedencia as a plain string beside the ParametrosBusquedaSQL filter.
        /// </summary>
        IEnumerable<SeparacionIndemnizacionModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL);
    }
}
