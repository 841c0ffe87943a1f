using Common.src.Contractos.CRUD.Add;
using Common.src.Model.Carta_Porte;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using System.Data;

namespace Negocio.src.Contratos.Carta_Porte.Mercancias.AutoTransporte
{
    /// <summary>
    /// Contract of CartaPorteMercanciasAutotransporteService: the public operations its callers use through the interface.
    /// </summary>
    public interface ICartaPorteMercanciasAutotransporteService
    {
    }
}
