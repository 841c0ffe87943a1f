using Common.src.Entidades;
using System;
using System.Threading.Tasks;

namespace Common.Contratos
{
    /// <summary>
    /// Operations of ComprobanteRepository.
    /// </summary>
    public interface IComprobanteRepository
    {
        int add(Comprobante value);
        Task<int> addAsync(Comprobante value);
        bool delete(string sqlCondiction);
        bool deleteAll();
        System.Collections.Generic.IEnumerable<Comprobante> findAll();
        System.Collections.Generic.IEnumerable<Comprobante> findAllUUIDProcedencia(string uuid, string procedencia);
        System.Collections.Generic.IEnumerable<Comprobante> findWHere(string whereConditions);
        Comprobante findAnByUUIDAndProcedencia(string UUIDs, string procedencia);
        Task<Comprobante> findAnByUUIDAndProcedenciaAsync(string UUIDs, string procedencia);
        Comprobante findOne(string UUIDs);
        Task<Comprobante> findOneAsync(string UUIDs);
        Comprobante findOneUUID(string UUIDs);
        bool update(Comprobante instance);
        bool updateMotivoDescuentoYDescuento(string uuid, string motivoDescuento, double descuento);
        bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia);
        bool deleteWhereProcedencia(string procedencia);
        System.Collections.Generic.IEnumerable<Comprobante> findAllProcedencia(string procedencia);
        System.Collections.Generic.IEnumerable<Comprobante> findAllProcedenciaFull(string procedencia, Common.src.Model.Parametros.ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "");
        Task<System.Collections.Generic.IEnumerable<Comprobante>> findAllVersionFullAsync(string version);
        bool updateEstatusYFechaCancelacion(string uuid, string estatus, DateTime? fechaCancelacion);
        Task<bool> updateEstatusAsync(string uuid, string estatus, string cancelable, string estatusCancelacion);
        bool updateEstatus(string uuid, string estatus, string cancelable, string estatusCancelacion);
        Task<bool> updateDesgloseImportesTrasladadosAsync(string uuid, double totalTrasladadoIVAExento, double totalTrasladadoIVACero, double totalTrasladadoIVAOcho, double totalTrasladadoIVADieciseis);
        Task<string> findWhereEstatusAsync(string uuid);
        string findWhereEstatus(string uuid);
        bool updateColumnas(string uuid, string estatus, string pacCertificador, string fechaCancelacion);
        Task<bool> updateColumnasAsync(string uuid, string estatus, string pacCertificador, string fechaCancelacion);
    }
}
