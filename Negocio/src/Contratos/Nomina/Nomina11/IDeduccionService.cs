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
    /// para la entidad Deduccion
    /// </summary>
    public interface IDeduccionService : IMasterService_CFDI<AccesoDatos.Entities.Nomina.Nomina11.Deduccion, DeduccionModel>,
        IMasterServiceTemp<AccesoDatos.Entities.Nomina.Nomina11.Deduccion, DeduccionModel>,
        IGetListUUIDRelacionUUIDProcedencia<DeduccionModel>,
        IGetListWhereProcedencia<DeduccionModel>,
        IAddAsync<AccesoDatos.Entities.Nomina.Nomina11.Deduccion>
    {
        //FUNCIONES CRUD
        IEnumerable<DeduccionModel> getListWhereUUIDAndIdGuidAndTipoProcedencia(IEnumerable<DeduccionesModel> deduccionesModel,
            IEnumerable<DeduccionModel> deduccionModel, string idGuidNomina, string uuid, string tipoProcedencia);
    }
}
