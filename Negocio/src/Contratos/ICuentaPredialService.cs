using AccesoDatos.Contratos;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Entidades;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Contratos
{
    /// <summary>
    /// Contract of CuentaPredialService: the public operations its callers use through the interface.
    /// </summary>
    public interface ICuentaPredialService
    {
        int agregar(CuentaPredial value);
        bool eliminar(string Value);
        bool delete(string uuid, string procedencia);
        bool deleteByProcedencia(string procedencia);
        bool deleteAll();
        Task<int> addAsync(CuentaPredial value);
    }
}
