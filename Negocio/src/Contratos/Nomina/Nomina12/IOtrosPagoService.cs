/*
 * Declares the Nomina12 OtroPago contract, adding a list lookup and two procedencia listings to
 * the CFDI, temp, list-relation, procedencia and async-add interfaces.
 */
using Common.src.Contractos.CRUD.Add;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Nomina._1_2;
using Negocio.src.Contratos.CRUD;
using Negocio.src.Contratos.CRUD.Find;

using System.Collections.Generic;
using AccesoDatos.Entities.Nomina.Nomina12;
using Common.src.Model.Parametros;
using Negocio.src.Contratos.CRUD.Find.GetAsync;

namespace Negocio.src.Contratos.Nomina.Nomina12
{
    public interface IOtrosPagoService :
        IMasterService_CFDI<OtroPago, OtroPagoModel>,
        IMasterServiceTemp<OtroPago, OtroPagoModel>, IGetListUUIDRelacionUUIDProcedencia<OtroPagoModel>,
        IGetListWhereProcedencia<OtroPagoModel>,
        IAddAsync<OtroPago>
    {
        /// <summary>
        /// Both trailing sequences, subsidio and compensación models, are optional and default to
        /// null, so callers can omit them.
        /// </summary>
        IEnumerable<OtroPagoModel> getListWhereUUIDAndIdGuidAndTipoProcedencia(IEnumerable<OtroPagoModel> otrosPagos,
            string uuid, string idGuidNomina, string TipoProcedencia, IEnumerable<SubsidioAlEmpleoModel> subsidioAlEmpleoModels = null,
            IEnumerable<CompensacionSaldosFavorModel> compensacionSaldosFavorModels = null);
        IEnumerable<OtroPagoModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL);
        /// <summary>
        /// orderBy defaults to "ASC" and isClaveSAT is a bool passed beside procedencia.
        /// </summary>
        IEnumerable<OtroPagoModel> findAllProcedenciaClaveFull(string procedencia, bool isClaveSAT, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC");
    }
}
