/*
 * Declares the service contract for the property entries of a partial construction. It provides
 * master CFDI CRUD, lookup by uuid and procedencia type, procedencia listing and async add.
 */
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades.Parciales_Constrsuccion;
using Common.src.Model.Parcial_Construccion;
using Negocio.src.Contratos.CRUD.Find;
using System.Collections.Generic;

namespace Negocio.src.Contratos.Parcial_Construccion
{
    public interface IParcialConstruccionInmuebleService : IMasterService_CFDI<ParcialConstruccionInmueble, ParcialConstruccionInmuebleModel>, IGetUUIDTipoProcedencia<ParcialConstruccionInmuebleModel>, IGetListWhereProcedencia<ParcialConstruccionInmuebleModel>, IAddAsync<ParcialConstruccionInmueble>
    {
        /// <summary>
        /// Returns one model from an already loaded list, matched on uuid, the partial construction
        /// guid and the procedencia type.
        /// </summary>
        ParcialConstruccionInmuebleModel getListWhereFirstOrDefault(IEnumerable<ParcialConstruccionInmuebleModel> ListaInmueble, string uuid, string idGuidParcialConstruccion, string TipoProcedencia);
    }
}
