/*
 * Declares the Nomina12 Incapacidad contract: the CFDI, temp, list-relation, procedencia and
 * async-add interfaces, a lookup filtering a given list by uuid, nomina guid and procedencia, and
 * two procedencia listings.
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
    /// para la entidad Incapacidad
    /// </summary>
    public interface IIncapacidadesService : IMasterService_CFDI<Incapacidad, IncapacidadModel>,
        IMasterServiceTemp<Incapacidad, IncapacidadModel>,
        IGetListUUIDRelacionUUIDProcedencia<IncapacidadModel>,
        IGetListWhereProcedencia<IncapacidadModel>,
        IAddAsync<Incapacidad>
    {
        //FUNCIONES CRUD
        IEnumerable<IncapacidadModel> getListWhereUUIDAndIdGuidAndTipoProcedencia(IEnumerable<IncapacidadModel> incapacidades,
            string uuid, string idGuidNomina, string TipoProcedencia);
        IEnumerable<IncapacidadModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL);
        /// <summary>
        /// Mirrors the Deduccion clave listing: a bool isClaveSAT next to procedencia and the
        /// search parameters, with orderBy defaulting to "ASC" when omitted.
        /// </summary>
        IEnumerable<IncapacidadModel> findAllProcedenciaClaveFull(string procedencia, bool isClaveSAT, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC");
    }
}
