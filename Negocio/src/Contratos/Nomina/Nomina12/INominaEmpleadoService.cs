/*
 * Declares the Nomina12 Empleado contract. Besides the inherited interfaces it offers a lookup
 * that returns a single EmpleadoModel out of a supplied list, matched by uuid, nomina id and
 * procedencia string, and a procedencia listing.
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
    /// <summary>
    /// Interface para IMasterServiceTemp que ayudara a gestionar metodos especificos
    /// para la entidad Empleado
    /// </summary>
    public interface INominaEmpleadoService : IMasterService_CFDI<Empleado, EmpleadoModel>,
        IMasterServiceTemp<Empleado, EmpleadoModel>,
        IGetUUIDRelacionUUIDProcedencia<EmpleadoModel>,
        IGetListWhereProcedencia<EmpleadoModel>,
        IAddAsync<Empleado>
    {
        //FUNCIONES CRUD
        EmpleadoModel getListWhereUUIDAndIdConceptoAndTipoProcedencia(IEnumerable<EmpleadoModel> Empleados,
            string uuid, string idNomina, string TipoProcedencia);
        /// <summary>
        /// Unlike the single-model lookup above, this returns a sequence and takes the search
        /// parameters.
        /// </summary>
        IEnumerable<EmpleadoModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL);
    }
}
