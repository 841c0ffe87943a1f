/*
 * Declares three small generic lookup contracts keyed by uuid and origin, which the entity
 * services combine.
 */
using Common.src.Contractos.CRUD;
using Common.src.Entidades;
using Common.src.Model.ConceptoPorCuentaParte;
using System.Collections.Generic;

namespace Negocio.src.Contratos
{
   public interface IGetListUUIDRelacionUUIDProcedencia<T>
    {
        IEnumerable<T> getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(string UUIDRelacion, string UUID, string TipoProcedencia);
    }

    public interface IGetListUUIDTipoProcedencia<T>
    {
        IEnumerable<T> getListByUUIDAndProcedenciaCFDI(string uuid, string procedencia);
    }

    public interface IGetUUIDTipoProcedencia<T>
    {
        /// <summary>
        /// Same name and parameters as the method in IGetListUUIDTipoProcedencia but returns one T,
        /// so a class implementing both must implement at least one of them explicitly.
        /// </summary>
        T getListByUUIDAndProcedenciaCFDI(string uuid, string procedencia);
    }

}
