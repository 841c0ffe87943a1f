/*
 * Declares only write operations for CartaPorteTiposFiguraDomicilio records: add and its
 * Task-returning twin both produce an int, and four bool-returning deletions cover uuid with
 * procedencia, uuid alone, procedencia alone, and deleteAll with no key; no get or update member
 * is declared.
 */
using AccesoDatos.src.Contratos.Carta_Porte.FiguraTransporte;
using AccesoDatos.src.Repositorios.Carta_Porte.FiguraTransporte;
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades.Carta_Porte.FiguraTransporte;
using Common.src.Model.Carta_Porte;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using System;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Contratos.Carta_Porte
{
    /// <summary>
    /// Contract of CartaPorteFiguraTransporteTiposFiguraDomicilioService: the public operations its callers use through the interface.
    /// </summary>
    public interface ICartaPorteFiguraTransporteTiposFiguraDomicilioService
    {
        int add(CartaPorteTiposFiguraDomicilio value);
        Task<int> addAsync(CartaPorteTiposFiguraDomicilio value);
        bool delete(string uuid, string procedencia);
        bool delete(string uuid);
        bool deleteAll();
        bool deleteByProcedencia(string procedencia);
    }
}
