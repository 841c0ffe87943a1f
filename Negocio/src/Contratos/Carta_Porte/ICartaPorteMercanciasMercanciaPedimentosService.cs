/*
 * Narrower than the other Carta_Porte write contracts: for MercanciaPedimentos values it declares
 * add and addAsync, returning int and Task<int>, and only deleteAll and deleteByProcedencia for
 * removal, so callers holding this interface have no delete by uuid and no get or update.
 */
using AccesoDatos.src.Contratos.Carta_Porte.Mercancias;
using AccesoDatos.src.Repositorios.Carta_Porte.Mercancias;
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades.Carta_Porte;
using Common.src.Entidades.Carta_Porte.Mercancias.Mercancia;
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
    /// Contract of CartaPorteMercanciasMercanciaPedimentosService: the public operations its callers use through the interface.
    /// </summary>
    public interface ICartaPorteMercanciasMercanciaPedimentosService
    {
        int add(MercanciaPedimentos value);
        Task<int> addAsync(MercanciaPedimentos value);
        bool deleteAll();
        bool deleteByProcedencia(string procedencia);
    }
}
