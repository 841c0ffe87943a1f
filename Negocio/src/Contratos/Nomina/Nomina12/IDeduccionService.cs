/*
 * Declares the Nomina12 Deduccion contract, joining the CFDI, temp, list-relation, procedencia and
 * async-add interfaces with a lookup that matches deductions against their Deducciones parents, a
 * procedencia listing and a clave listing.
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
    /// para la entidad Deduccion
    /// </summary>
    public interface IDeduccionService : IMasterService_CFDI<Deduccion, DeduccionModel>,
        IMasterServiceTemp<Deduccion, DeduccionModel>,
        IGetListUUIDRelacionUUIDProcedencia<DeduccionModel>,
        IGetListWhereProcedencia<DeduccionModel>,
        IAddAsync<Deduccion>
    {
        //FUNCIONES CRUD
        IEnumerable<DeduccionModel> getListWhereUUIDAndIdGuidAndTipoProcedencia(IEnumerable<DeduccionesModel> deduccionesModel,
            IEnumerable<DeduccionModel> deduccionModel, string idGuidNomina, string uuid, string tipoProcedencia);
        /// <summary>
        /// Procedencia arrives as a string rather than the TipoProcedencia enum imported here.
        /// </summary>
        IEnumerable<DeduccionModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL);
        /// <summary>
        /// orderBy defaults to "ASC" here, unlike the null default of the CFDI listing contracts,
        /// and the bool isClaveSAT is passed alongside procedencia and the search parameters.
        /// </summary>
        IEnumerable<DeduccionModel> findAllProcedenciaClaveFull(string procedencia, bool isClaveSAT, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC");
    }
}
