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
    /// para la entidad Incapacidad
    /// </summary>
    public interface IIncapacidadesService : IMasterService_CFDI<AccesoDatos.Entities.Nomina.Nomina11.Incapacidad, IncapacidadModel>,
        IMasterServiceTemp<AccesoDatos.Entities.Nomina.Nomina11.Incapacidad, IncapacidadModel>,
        IGetListUUIDRelacionUUIDProcedencia<IncapacidadModel>,
        IGetListWhereProcedencia<IncapacidadModel>,
        IAddAsync<AccesoDatos.Entities.Nomina.Nomina11.Incapacidad>
    {
        //FUNCIONES CRUD
        IEnumerable<IncapacidadModel> getListWhereUUIDAndIdGuidAndTipoProcedencia(IEnumerable<IncapacidadModel> incapacidades,
            string uuid, string idGuidNomina, string TipoProcedencia);
    }
}
