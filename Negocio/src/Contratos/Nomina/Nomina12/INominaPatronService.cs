/*
 * Declares the Nomina12 Patron contract. Besides the inherited interfaces it offers a lookup that
 * returns one PatronModel from a supplied list, matched by uuid, nomina id and procedencia string,
 * and a listing by procedencia.
 */
using Common.src.Contractos.CRUD.Add;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Nomina._1_2;
using Negocio.src.Contratos.CRUD;
using Negocio.src.Contratos.CRUD.Find;

using AccesoDatos.Entities.Nomina.Nomina12;
using System.Collections.Generic;
using Common.src.Model.Parametros;

namespace Negocio.src.Contratos.Nomina.Nomina12
{
    /// <summary>
    /// Interface para IMasterServiceTemp que ayudara a gestionar metodos especificos
    /// para la entidad Patron
    /// </summary>
    public interface INominaPatronService : IMasterService_CFDI<Patron, PatronModel>,
        IMasterServiceTemp<Patron, PatronModel>,
        IGetUUIDRelacionUUIDProcedencia<PatronModel>,
        IGetListWhereProcedencia<PatronModel>,
        IAddAsync<Patron>
    {
        //FUNCIONES CRUD
        PatronModel getListWhereUUIDAndIdConceptoAndTipoProcedencia(IEnumerable<PatronModel> patronModel,
            string uuid, string idNomina, string TipoProcedencia);
        /// <summary>
        /// Returns a sequence filtered by a string procedencia and the ParametrosBusquedaSQL
        /// search.
        /// </summary>
        IEnumerable<PatronModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL);
    }
}
