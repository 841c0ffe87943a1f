/*
 * Exposes the same add and delete set for CartaPorteFiguraTransporteTiposFigura values: a
 * synchronous add returning int, an addAsync returning Task<int>, and four bool deletes keyed by
 * uuid and procedencia together, uuid alone, procedencia alone, or no key at all. No read member
 * is declared.
 */
using AccesoDatos.src.Contratos.Carta_Porte.FiguraTransporte;
using AccesoDatos.src.Repositorios.Carta_Porte.FiguraTransporte;
using Common.src.Entidades.Carta_Porte.FiguraTransporte;
using Common.src.Model.Carta_Porte;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Negocio.src.Contratos;
using System;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Contratos.Carta_Porte
{
    /// <summary>
    /// Contract of CartaPorteFiguraTransporteTiposFiguraService: the public operations its callers use through the interface.
    /// </summary>
    public interface ICartaPorteFiguraTransporteTiposFiguraService
    {
        int add(CartaPorteFiguraTransporteTiposFigura value);
        Task<int> addAsync(CartaPorteFiguraTransporteTiposFigura value);
        bool delete(string uuid, string procedencia);
        bool delete(string uuid);
        bool deleteAll();
        bool deleteByProcedencia(string procedencia);
    }
}
