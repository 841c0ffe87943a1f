/*
 * Stores the related-CFDI groups of a document. For each group it generates a fresh GUID and adds
 * the group row under that GUID. If the group lists related entries, it passes them with the same
 * GUID to LoadCFDIRelacionado, so each child row points at its parent. Both variants build the
 * child loader from the connection and configuration given to the constructor. Any error,
 * including a missing UUID, is logged and not rethrown.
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
    public class LoadCFDIRelacionados
    {
        private readonly Configuracion configuracion;
        private IDbConnection _conection;
        private ICFDIRelacionadosService _cfdiRelacionadosService;
        private string _UUID;
        public LoadCFDIRelacionados(IDbConnection connection, Configuracion configuracion, ICFDIRelacionadosService? cfdiRelacionadosService = null)
        {
            _conection = connection;
            this.configuracion = configuracion;
            // A null argument selects the default service over the same connection and
            // configuration.
            _cfdiRelacionadosService = null == cfdiRelacionadosService ? new CFDIRelacionadosService(_conection, configuracion) : cfdiRelacionadosService;
        }

        public void LoadCFDIToServiceCFDIRelacionados(List<global::CFDI.src.CFDIRelacionados> cfdiRelacionadosCFDIS, TipoProcedencia TipoProcedencia, string UUID, string idGuidComprobante)
        {
            try
            {
                foreach (var cfdiRelacionadosCFDI in cfdiRelacionadosCFDIS)
                {
                    // The UUID check sits inside the loop, so an empty list never reaches it. With
                    // a null UUID the first group throws, and the message only reaches the log.
                    if (UUID == null) throw new Exception("UUID no declarado.");

                    // Null entries in the list are skipped and produce no row.
                    if (cfdiRelacionadosCFDI != null)
                    {
                        // One GUID per group serves as the group's own id and as the link key
                        // handed to its children, which keeps both sides equal.
                        Guid guid = Guid.NewGuid();
                        CFDIRelacionados cfdiRelacinonados = CFDIRelacionadosExtension.MapingCFDIToModel(cfdiRelacionadosCFDI,guid.ToString(),TipoProcedencia,UUID,idGuidComprobante);
                        // The parent group row is added before any of its child entries.
                        _cfdiRelacionadosService.add(cfdiRelacinonados);
                        // getCFDIRelacionado() must return a list; a null would throw here, and
                        // the outer handler would log it and stop the remaining groups.
                        if (cfdiRelacionadosCFDI.getCFDIRelacionado().Count > 0)
                        {
                            // A new child loader is built for each group with its default service.
                            // Since that loader swallows its own errors, a child failure does not
                            // stop the next group.
                            var loadCFDIRelacionado = new LoadCFDIRelacionado(_conection, configuracion);
                            loadCFDIRelacionado.LoadCFDIToServiceCFDIRelacionado(cfdiRelacionadosCFDI.getCFDIRelacionado(), guid.ToString(), TipoProcedencia, UUID);                          
                        }
                    }
                }
            }
            catch (Exception ex) 
            {
                Common.Loggin.LoggerService.LogError("Error en cargar los datos de CFDIRelacinados | " + ex.Message);
            }
        }

        public async Task LoadCFDIToServiceCFDIRelacionadosAsync(List<global::CFDI.src.CFDIRelacionados> cfdiRelacionadosCFDIS, TipoProcedencia TipoProcedencia, string UUID, string idGuidComprobante)
        {
            try
            {
                foreach (var cfdiRelacionadosCFDI in cfdiRelacionadosCFDIS)
                {
                    if (UUID == null) throw new Exception("UUID no declarado.");

                    if (cfdiRelacionadosCFDI != null)
                    {
                        Guid guid = Guid.NewGuid();
                        CFDIRelacionados cfdiRelacinonados = CFDIRelacionadosExtension.MapingCFDIToModel(cfdiRelacionadosCFDI,guid.ToString(), TipoProcedencia, UUID, idGuidComprobante);
                        // Each step is awaited in turn, so the order matches the blocking variant:
                        // group row, then its children, then the next group.
                        await  _cfdiRelacionadosService.addAsync(cfdiRelacinonados);
                        if (cfdiRelacionadosCFDI.getCFDIRelacionado().Count > 0)
                        {
                            var loadCFDIRelacionado = new LoadCFDIRelacionado(_conection, configuracion);
                            await loadCFDIRelacionado.LoadCFDIToServiceCFDIRelacionadoAsync(cfdiRelacionadosCFDI.getCFDIRelacionado(), guid.ToString(), TipoProcedencia, UUID);                          
                        }
                    }
                }
            }catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en cargar los datos de CFDIRelacinados | "+ex.Message);
            }
        }
    }
}
