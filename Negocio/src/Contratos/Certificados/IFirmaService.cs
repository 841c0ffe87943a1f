/*
 * Master operations for EmpresaFIELModel plus isExiste by id, a redeclared getAsync, and FindAll,
 * whose optional arguments come in the order orderBy, desde, hasta.
 */
using Common.src.Model.Certificados;
using Common.src.Model.Parametros;
using Negocio.Contractos;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Negocio.src.Contratos.Certificados
{
    public interface IFirmaService : IMasterService<EmpresaFIELModel>
    {
        bool isExiste(string id);

        new Task<EmpresaFIELModel> getAsync(string id);

        IEnumerable<EmpresaFIELModel> FindAll(ParametrosBusquedaSQL parametrosBusquedaSQLEmpresa, string orderBy = null,int desde = 0,int hasta = 100);
    }
}
