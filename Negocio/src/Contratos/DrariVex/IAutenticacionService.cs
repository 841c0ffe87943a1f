/*
 * Master operations for AutenticacionModel plus getFirst, getFirstSinError and isLoggeado; only
 * getFirst and isLoggeado have async forms.
 */
using Common.src.Model.DrariVex;
using Negocio.Contractos;
using System.Threading.Tasks;

namespace Negocio.src.Contratos.DrariVex
{
    public interface IAutenticacionService : IMasterService<AutenticacionModel>
    {
        AutenticacionModel getFirst();

        AutenticacionModel getFirstSinError();

        bool isLoggeado();

        Task<bool> isLoggeadoAsync();

        Task<AutenticacionModel> getFirstAsync();
    }
}
