/*
 * Declares the service for private educational institution records attached to concepts, with the
 * shared temp-table CRUD, origin-scoped deletes, single-model lookup by uuid and origin, origin
 * filtering and async insert.
 */
using Common.src.Contractos.CRUD;
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades.Instituciones_Educativas_Privadas;
using Common.src.Model.Instituciones_Educativas_Privadas;
using System.Collections.Generic;

namespace Negocio.src.Contratos
{
    public interface IInstitucionesEducativasPrivadasService
           : IMasterService_CFDI<InstitucionesEducativasPrivadas, InstitucionesEducativasPrivadasModel>
           , IMasterServiceTemp<InstitucionesEducativasPrivadas, InstitucionesEducativasPrivadasModel>
           , IGetUUIDTipoProcedencia<InstitucionesEducativasPrivadasModel> //Este metodo se utiliza para el adaptador
           , CRUD.Find.IGetListWhereProcedencia<InstitucionesEducativasPrivadasModel>
           , IAddAsync<InstitucionesEducativasPrivadas> //Add: devuelve el Id con InserID
    {
        /// <summary>
        /// Matches uuid, IdConcepto and origin against the supplied collection and can yield
        /// several rows.
        /// </summary>
        IEnumerable<InstitucionesEducativasPrivadasModel> getListWhereUUIDAndIdConceptoAndTipoProcedencia(IEnumerable<InstitucionesEducativasPrivadasModel> listaInstitucionesEducativasPrivadas, string uuid, string IdConcepto, string TipoProcedencia);
        /// <summary>
        /// Single-model counterpart that takes no concept id.
        /// </summary>
        InstitucionesEducativasPrivadasModel getListWhereFirstOrDefault(IEnumerable<InstitucionesEducativasPrivadasModel> ListaInstitucionesEducativasPrivadas, string uuid, string TipoProcedencia);
    }
}
