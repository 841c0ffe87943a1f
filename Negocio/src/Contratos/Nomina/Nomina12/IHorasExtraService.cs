using Common.src.Contractos.CRUD.Add;
using Common.src.Model.Nomina._1_2;
using Negocio.src.Contratos.CRUD;

using System.Collections.Generic;
using AccesoDatos.Entities.Nomina.Nomina12;
using Common.src.Model.Parametros;


namespace Negocio.src.Contratos.Nomina.Nomina12
{
    /// <summary>
    /// Interface para IMasterServiceTemp que ayudara a gestionar metodos especificos
    /// para la entidad HorasExtra
    /// </summary>
    public interface IHorasExtraService : IMasterService_CFDI<HorasExtra, HorasExtraModel>,
        IMasterServiceTemp<HorasExtra, HorasExtraModel>, IGetListUUIDRelacionUUIDProcedencia<HorasExtraModel>,
        IAddAsync<HorasExtra>
    {
        /// <summary>
        /// Lists overtime records of the given source filtered by the search parameters.
        /// </summary>
        IEnumerable<HorasExtraModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL);
    }
}
