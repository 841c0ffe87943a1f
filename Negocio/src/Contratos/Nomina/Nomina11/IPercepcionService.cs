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
    /// para la entidad Percepcion
    /// </summary>
    public interface IPercepcionService : IMasterService_CFDI<AccesoDatos.Entities.Nomina.Nomina11.Percepcion, PercepcionModel>,
        IMasterServiceTemp<AccesoDatos.Entities.Nomina.Nomina11.Percepcion, PercepcionModel>,
        IGetListUUIDRelacionUUIDProcedencia<PercepcionModel>,
        IGetListWhereProcedencia<PercepcionModel>,
        IAddAsync<AccesoDatos.Entities.Nomina.Nomina11.Percepcion>
    {
        //FUNCIONES CRUD
        IEnumerable<PercepcionModel> getListWhereUUIDAndIdGuidAndTipoProcedencia(IEnumerable<PercepcionesModel> percepcionesModel,
            IEnumerable<PercepcionModel> percepcionModel, string idGuidNomina, string uuid, string tipoProcedencia);
    }
}
