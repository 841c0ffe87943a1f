/*
 * Contract over PagoImpuesto records keyed by strings: add and addAsync give back an int, update
 * and each delete give back a bool, and reads return one record by key or a sequence narrowed by
 * UUID relation, UUID and procedencia.
 */
using Common.src.Entidades.Pago;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos.Pagos
{
    /// <summary>
    /// Operations of PagoImpuestosRepository.
    /// </summary>
    public interface IPagoImpuestos
    {
        int add(PagoImpuesto value);
        Task<int> addAsync(PagoImpuesto value);
        bool delete(string UUIDs);
        bool deleteAll();
        IEnumerable<PagoImpuesto> findAll();
        PagoImpuesto findOne(string UUIDs);
        bool update(PagoImpuesto instance);
        bool deleteWhereUUIDAndProcedencia(string instance, string procedencia);
        bool deleteWhereProcedencia(string procedencia);
        IEnumerable<PagoImpuesto> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia);
    }
}
