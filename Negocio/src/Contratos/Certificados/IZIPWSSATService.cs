/*
 * Master operations for ZIPWSSATModel: UUID-filtered listings in sync and async form, an
 * unfiltered async listing, and add and delete redeclared with new.
 */
using Common.src.Model.Certificados;
using Common.src.Model.Parametros;
using Negocio.Contractos;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Negocio.src.Contratos.Certificados
{
    public interface IZIPWSSATService : IMasterService<ZIPWSSATModel>
    {
        IEnumerable<ZIPWSSATModel> getAll(string UUID);

        new Task<int> addAsync(ZIPWSSATModel value);

        Task<IEnumerable<ZIPWSSATModel>> getAllAsync();

        /// <summary>
        /// Overloads getAllAsync by arity, so passing a UUID selects this filtered form.
        /// </summary>
        Task<IEnumerable<ZIPWSSATModel>> getAllAsync(string UUID);

        new Task<bool> deleteAsync(string uuid);
    }
}
