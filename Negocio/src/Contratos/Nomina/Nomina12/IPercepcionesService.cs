/*
 * Declares the Nomina12 Percepciones contract, combining the CFDI, temp, uuid-relation,
 * procedencia and async-add interfaces with one procedencia listing.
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

namespace Negocio.src.Contratos.Nomina.Nomina12
{
    public interface IPercepcionesService :
        IMasterService_CFDI<Percepciones, PercepcionesModel>,
        IMasterServiceTemp<Percepciones, PercepcionesModel>,
        IGetUUIDRelacionUUIDProcedencia<PercepcionesModel>,
        IGetListWhereProcedencia<PercepcionesModel>,
        IAddAsync<Percepciones>
    {
        /// <summary>
        /// Procedencia is a string, passed with the search parameters.
        /// </summary>
        IEnumerable<PercepcionesModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL);
    }
}
