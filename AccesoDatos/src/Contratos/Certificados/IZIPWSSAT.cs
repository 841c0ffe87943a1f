/*
 * Stores ZIPWSSAT entries over ICRUD. Listings come unfiltered or narrowed by a UUUID string, in
 * sync and Task forms, beside async add, delete by UUID and lookup by ZIP UUID.
 */
using Common.src.Contratos.CRUD;
using Common.src.Entidades.Certificados;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos.Certificados
{
    public interface IZIPWSSAT
        :ICRUD<ZIPWSSAT>
    {
        IEnumerable<ZIPWSSAT> findAll(string UUUID);
        Task<int> addAsync(ZIPWSSAT value);
        Task<IEnumerable<ZIPWSSAT>> findAllAsync();
        Task<IEnumerable<ZIPWSSAT>> findAllAsync(string UUUID);
        Task<bool> deleteAsync(string UUID);
        Task<ZIPWSSAT> findUUIDZIPAsync(string uuidZIp);

        bool update(ZIPWSSAT instance);
    }
}
