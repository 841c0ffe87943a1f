/*
 * Declares the Pago store operations, using the entity type from the Pago_ namespace. It has a
 * related-UUID lookup that returns a sequence and a listing by procedencia.
 */
using Common.src.Entidades.Pago_;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AccesoDatos.Contratos
{
    /// <summary>
    /// Operations of PagoRepository.
    /// </summary>
    public interface IPagoRepository
    {
        int add(Pago value);
        Task<int> addAsync(Pago value);
        bool delete(string UUIDs);
        bool deleteAll();
        IEnumerable<Pago> findAll();
        /// <summary>
        /// String here is System.String, the same type as string elsewhere, brought in by the using
        /// System directive.
        /// </summary>
        Pago findOne(String UUIDs);
        bool update(Pago instance);
        bool deleteWhereUUIDAndProcedencia(string instance, string procedencia);
        bool deleteWhereProcedencia(string procedencia);
        IEnumerable<Pago> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia);
        IEnumerable<Pago> findAllProcedencia(string procedencia);
    }
}
