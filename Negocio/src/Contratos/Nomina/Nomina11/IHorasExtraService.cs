using Common.src.Contractos.CRUD.Add;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Nomina._1_1;
using Negocio.src.Contratos.CRUD;
using Negocio.src.Contratos.CRUD.Find;

using System.Collections.Generic;
using Negocio.src.Contratos.CRUD.Find.GetAsync;

namespace Negocio.src.Contratos.Nomina.Nomina11
{
    /// <summary>
    /// Interface para IMasterServiceTemp que ayudara a gestionar metodos especificos
    /// para la entidad HorasExtra
    /// </summary>
    public interface IHorasExtraService : IMasterService_CFDI<AccesoDatos.Entities.Nomina.Nomina11.HorasExtra, HorasExtraModel>,
        IMasterServiceTemp<AccesoDatos.Entities.Nomina.Nomina11.HorasExtra, HorasExtraModel>,
        IGetListUUIDRelacionUUIDProcedencia<HorasExtraModel>, IGetListWhereProcedencia<HorasExtraModel>,
        IAddAsync<AccesoDatos.Entities.Nomina.Nomina11.HorasExtra>
    {
        //FUNCIONES CRUD
        IEnumerable<HorasExtraModel> getListWhereUUIDAndIdGuidAndTipoProcedencia(IEnumerable<HorasExtraModel> horasExtras,
            string uuid, string idGuidNomina, string TipoProcedencia);
    }
}
