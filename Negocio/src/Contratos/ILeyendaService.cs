using Common.src.Contractos.CRUD;
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades;
using Common.src.Model;
using System.Collections.Generic;

namespace Negocio.src.Contratos
{
    /// <summary>
    /// Individual legends, grouped under a fiscal legends block.
    /// </summary>
    public interface ILeyendaService : IMasterService_CFDI<Leyenda, LeyendaModel>
           , IMasterServiceTemp<Leyenda, LeyendaModel>
           , IGetUUIDTipoProcedencia<LeyendaModel> //Este metodo se utiliza para el adaptador
           , CRUD.Find.IGetListWhereProcedencia<LeyendaModel>
           , IAddAsync<Leyenda> //Add: devuelve el Id con InserID
    {
        /// <summary>
        /// Returns every legend that matches the block Guid, uuid and origin.
        /// </summary>
        IEnumerable<LeyendaModel> getListWhereUUIDAndIdLeyendasFiscalesAndTipoProcedencia(IEnumerable<LeyendaModel> ListaLeyenda,string uuid, string idGuidLeyendasFiscales, string TipoProcedencia);
    }
}
