using Common.src.Contractos.CRUD;
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades.AerolineasE;
using Common.src.Model.AerolineasM;
using System.Collections.Generic;

namespace Negocio.src.Contratos.AerolineasS
{
    /// <summary>
    /// Airline complement, keyed by uuid and origin like the other receipt parts.
    /// </summary>
    public interface IAerolineasService
              : IMasterService_CFDI<Aerolinea, AerolineaModel>
              , IMasterServiceTemp<Aerolinea, AerolineaModel>
              , IGetUUIDTipoProcedencia<AerolineaModel> //Usado por el adaptador de la aplicación de vesrión impresa PDF
              , CRUD.Find.IGetListWhereProcedencia<AerolineaModel>
              , IAddAsync<Aerolinea> //Add: devuelve el Id con InserID
    {
        IEnumerable<AerolineaModel> getAllProcedenciaCFDIFull(string procedencia, Common.src.Model.Parametros.ParametrosBusquedaSQL ParametrosBusquedaSQL);
        /// <summary>
        /// Searches the supplied list in memory.
        /// </summary>
        AerolineaModel getListWhereFirstOrDefault(IEnumerable<AerolineaModel> aerolineas, string uuid, string TipoProcedencia);
    }
}
