/*
 * Master operations for TokensModel plus getFirst, which returns a single record.
 */
using Negocio.Contractos;
using Negocio.src.Models.Auth;

namespace Negocio.src.Contratos.DrariVex
{
    using Negocio.src.Models.Auth;

    public interface ITokensService : IMasterService<TokensModel>
    {
        TokensModel getFirst();
    }
}
