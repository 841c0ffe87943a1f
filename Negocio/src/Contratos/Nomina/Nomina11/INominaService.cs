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
    /// para la entidad Nomina
    /// </summary>
    public interface INominaService :
        IMasterService_CFDI<AccesoDatos.Entities.Nomina.Nomina11.Nomina, NominaModel>,
        IMasterServiceTemp<AccesoDatos.Entities.Nomina.Nomina11.Nomina, NominaModel>,
        IGetListUUIDTipoProcedencia<NominaModel>, IGetListWhereProcedencia<NominaModel>,
        IAddAsync<AccesoDatos.Entities.Nomina.Nomina11.Nomina>
    {
        //FUNCIONES CRUD
        IEnumerable<NominaModel> getAllWhereListUUIDAndTipoProcedencia(IEnumerable<ComprobanteModel> comprobanteModel, TipoProcedencia tipoProcedencia);
    }
}
