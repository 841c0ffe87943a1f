/*
 * Maps each related-CFDI entry of a parsed document into a CFDIRelacionado row and stores it
 * through a CFDIRelacionado service, with a blocking method and an awaitable one. The constructor
 * uses the service it is given, or else builds one over the connection and configuration. Every
 * row carries the parent group id, origin type and UUID passed in, and LoadCFDIRelacionados passes
 * the id it gave the group row. Failures are logged and swallowed.
 */
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Negocio.src.Contratos;
using Negocio.src.Mappers.CFDIApi;
using Negocio.Servicio;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Impl.CFDI.CFDIRelacionadosAdapter
{
    public class LoadCFDIRelacionado
    {
        private readonly Configuracion configuracion;
        private IDbConnection _conection;
        private ICFDIRelacionadoService _cfdiRelacionadosService;
        public LoadCFDIRelacionado(IDbConnection connection, Configuracion configuracion, ICFDIRelacionadoService? cfdiRelacionadosService = null)
        {
            _conection = connection;
            this.configuracion = configuracion;
            // A null argument selects the default service over the same connection and
            // configuration; passing one lets a caller substitute its own implementation.
            _cfdiRelacionadosService = null == cfdiRelacionadosService ? new CFDIRelacionadoService(_conection, configuracion) : cfdiRelacionadosService;
        }

        public void LoadCFDIToServiceCFDIRelacionado(List<global::CFDI.src.CFDIRelacionado> cfdiRelacionadosCFDI, string guiCFDIRelacionados,TipoProcedencia TipoProcedencia, string UUID)
        {
            // Any exception, including one from a null list, ends the loop and is only logged, so
            // the caller is never told. Nothing here undoes the rows already added.
            try
            {
                foreach (var cfdiRelacionado in cfdiRelacionadosCFDI)
                {
                    // guiCFDIRelacionados links the row to its parent group and is the same for
                    // every item in the list.
                    var cfdiRelacionadoMaping = CFDIRelacionadoExtension.MapingCFDIToModel(cfdiRelacionado,TipoProcedencia,UUID, guiCFDIRelacionados);
                    _cfdiRelacionadosService.add(cfdiRelacionadoMaping);
                }
            }
            catch(Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en cargar los datos de CFDIRelacinado | "+ex.Message);
            }
        }

        public async Task LoadCFDIToServiceCFDIRelacionadoAsync(List<global::CFDI.src.CFDIRelacionado> cfdiRelacionadosCFDI, string guiCFDIRelacionados, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                foreach (var cfdiRelacionado in cfdiRelacionadosCFDI)
                {
                    CFDIRelacionado cfdiRelacionadoMaping = CFDIRelacionadoExtension.MapingCFDIToModel(cfdiRelacionado, TipoProcedencia, UUID, guiCFDIRelacionados);
                    // Each add is awaited before the next item is mapped, so rows are written one
                    // at a time in list order.
                    await _cfdiRelacionadosService.addAsync(cfdiRelacionadoMaping);
                }
            } catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en cargar los datos de CFDIRelacinado | "+ex.Message);

            }
        }
    }
}
