using System.Threading.Tasks;

namespace Common.src.Contratos.CRUD.Update
{
    /// <summary>
    /// Records the first and the last invoice date of a catalogue entry (client, supplier,
    /// employee).
    /// </summary>
    public interface IUpdateRegistroFechaFactura<T>
    {
        bool updatePrimeraFacturaUpdate(T instance);
        bool updateUltimaFacturaUpdate(T instance);
        Task<bool> updatePrimeraFacturaUpdateAsync(T instance);
        Task<bool> updateUltimaFacturaUpdateAsync(T instance);
    }
}
