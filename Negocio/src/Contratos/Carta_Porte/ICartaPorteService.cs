/*
 * The only Carta_Porte contract here with read and update members: besides add and addAsync for
 * the CartaPorte entity and the four bool deletions, it declares get by uuid, getAll,
 * getAllProcedenciaCFDI and update, all of which use CartaPorteModel, so records go in as the
 * entity and come back and are updated as the model.
 */
using AccesoDatos.src.Contratos.Carta_Porte;
using AccesoDatos.src.Repositorios.Carta_Porte;
using Common.src.Contractos.CRUD;
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades.Carta_Porte;
using Common.src.Entidades.Carta_Porte.Mercancias;
using Common.src.Entidades.Carta_Porte.Ubicaciones;
using Common.src.Model.Carta_Porte;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Negocio.src.Contratos.CRUD.Find;
using Negocio.src.Mapping.CFDIApi.Carta_Porte;
using Negocio.src.Servicio.CFDI.Carta_Porte.FiguraTransporte;
using Negocio.src.Servicio.CFDI.Carta_Porte.Mercancias;
using Negocio.src.Servicio.CFDI.Carta_Porte.Ubicaciones;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Contratos.Carta_Porte
{
    /// <summary>
    /// Contract of CartaPorteService: the public operations its callers use through the interface.
    /// </summary>
    public interface ICartaPorteService
    {
        bool delete(string uuid, string procedencia);
        int add(CartaPorte value);
        Task<int> addAsync(CartaPorte value);
        bool delete(string uuid);
        bool deleteAll();
        bool deleteByProcedencia(string procedencia);
        CartaPorteModel get(string uuid);
        IEnumerable<CartaPorteModel> getAll();
        /// <summary>
        /// Returns a sequence for one procedencia, while get returns a single model for one uuid.
        /// </summary>
        IEnumerable<CartaPorteModel> getAllProcedenciaCFDI(string procedencia);
        bool update(CartaPorteModel value);
    }
}
