/*
 * Provides add, addAsync and four delete methods for CartaPorteMercancias values; the adds yield
 * int and Task<int>, each delete yields bool, and the two delete overloads are told apart by
 * whether a procedencia string is passed. No read or update method is declared.
 */
using AccesoDatos.src.Contratos.Carta_Porte.Mercancias;
using AccesoDatos.src.Repositorios.Carta_Porte.Mercancias;
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades.Carta_Porte.Mercancias;
using Common.src.Model.Carta_Porte;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Negocio.src.Contratos;
using Negocio.src.Servicio.CFDI.Carta_Porte.Mercancias;
using System;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Contratos.Carta_Porte
{
    /// <summary>
    /// Contract of CartaPorteMercanciasService: the public operations its callers use through the interface.
    /// </summary>
    public interface ICartaPorteMercanciasService
    {
        int add(CartaPorteMercancias value);
        Task<int> addAsync(CartaPorteMercancias value);
        bool delete(string uuid, string procedencia);
        bool delete(string uuid);
        bool deleteAll();
        bool deleteByProcedencia(string procedencia);
    }
}
