/*
 * Declares the service contract for partial construction records, with master CFDI CRUD, uuid and
 * procedencia lookup, procedencia listing and async add.
 */
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades.Parciales_Constrsuccion;
using Common.src.Model.Parcial_Construccion;
using Negocio.src.Contratos.CRUD.Find;
using System.Collections.Generic;

namespace Negocio.src.Contratos.Parcial_Construccion
{
    public interface IParcialConstruccionService : IMasterService_CFDI<ParcialConstruccion, ParcialConstruccionModel>, IGetUUIDTipoProcedencia<ParcialConstruccionModel>, IGetListWhereProcedencia<ParcialConstruccionModel>, IAddAsync<ParcialConstruccion>
    {
       /// <summary>
       /// Returns one model from an already loaded list, matched only on uuid and procedencia type.
       /// The property-level service also takes a guid.
       /// </summary>
       ParcialConstruccionModel getListWhereFirstOrDefault(IEnumerable<ParcialConstruccionModel> ListaPacialConstruccion, string uuid, string TipoProcedencia);
    }
}
