/*
 * Contract for EmpresaDALROZOModel records: master operations, async listing, an isExiste check by
 * id, an updateSinEncriptar reporting a bool, and an async get keyed by rfc redeclared with new.
 */
using MasterService = Negocio.Contractos.IMasterService<Common.src.Model.EmpresaDALROZOModel>;
using Common.src.Contractos.CRUD.Add;
using System.Threading.Tasks;
using Common.src.Model;

namespace Negocio.src.Contratos.Empresas
{
    using Common.src.Model;
    using Negocio.src.Contratos.CRUD;

    /// <summary>
    /// MasterService is an alias for IMasterService of EmpresaDALROZOModel.
    /// </summary>
    public interface IEmpresaDalrozoService : MasterService, IGetAllAsyn<EmpresaDALROZOModel>
    {
        bool isExiste(string id);

        bool updateSinEncriptar(EmpresaDALROZOModel value);

        new Task<EmpresaDALROZOModel> getAsync(string rfc);
    }
}
