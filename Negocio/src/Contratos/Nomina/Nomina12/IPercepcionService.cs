/*
 * Declares the Nomina12 Percepcion contract as a partial interface. It joins the CFDI, temp,
 * list-relation, procedencia and async-add interfaces with a lookup matching percepciones to their
 * Percepciones parents, a procedencia listing, and two clave listings that differ only in the
 * model they return.
 */
using Common.src.Contractos.CRUD.Add;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Nomina._1_2;
using Negocio.src.Contratos.CRUD;
using Negocio.src.Contratos.CRUD.Find;

using AccesoDatos.Entities.Nomina.Nomina12;
using System.Collections.Generic;
using Common.src.Model.Nomina._1_2.Reportes;
using Common.src.Model.Parametros;
using Common.src.Utilerias;

namespace Negocio.src.Contratos.Nomina.Nomina12
{
    /// <summary>
    /// Interface para IMasterServiceTemp que ayudara a gestionar metodos especificos
    /// para la entidad Percepcion
    /// </summary>
    public partial interface IPercepcionService : IMasterService_CFDI<Percepcion, PercepcionModel>,
        IMasterServiceTemp<Percepcion, PercepcionModel>,
        IGetListUUIDRelacionUUIDProcedencia<PercepcionModel>,
        IGetListWhereProcedencia<PercepcionModel>,
        IAddAsync<Percepcion>
    {
        //FUNCIONES CRUD
        IEnumerable<PercepcionModel> getListWhereUUIDAndIdGuidAndTipoProcedencia(IEnumerable<PercepcionesModel> percepcionesModel,
            IEnumerable<PercepcionModel> percepcionModel, string idGuidNomina, string uuid, string tipoProcedencia);
        IEnumerable<PercepcionModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL);
        /// <summary>
        /// The bool here is named claveNomina where the Deduccion and Incapacidad contracts use
        /// isClaveSAT; orderBy defaults to "ASC".
        /// </summary>
        IEnumerable<PercepcionModel> findAllProcedenciaClaveFull(string procedencia, bool claveNomina, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC");
        /// <summary>
        /// Same parameters and defaults as the line above, but it yields PercepcionReporteModel
        /// items instead of PercepcionModel.
        /// </summary>
        IEnumerable<PercepcionReporteModel> findAllProcedenciaReporteClaveFull(string procedencia, bool claveNomina, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC");
    }
}
