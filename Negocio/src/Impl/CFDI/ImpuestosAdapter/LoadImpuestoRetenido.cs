/*
 * Maps the withheld-tax lines of a CFDI tax summary into ImpuestosRetenidos entities and stores
 * them through an IImpuestoRetenidoService. LoadImpuesto calls it with the summary's generated
 * Guid, so IdGuidImpuesto links each row to that summary. Both methods map with
 * ImpuestoRetenidoExtension and add one item at a time; errors are caught and logged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using AccesoDatos.Entities;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Negocio.src.Contratos;
using Negocio.src.Mappers.CFDIApi;
using Negocio.Servicio;

namespace Negocio.src.Impl.CFDI.ImpuestosAdapter
{
    public class LoadImpuestoRetenido
    {
        private readonly Configuracion configuracion;
        private IImpuestoRetenidoService _impuestoRetenidoService;
        private IDbConnection _conection;
        public LoadImpuestoRetenido(IDbConnection connection, Configuracion configuracion,IImpuestoRetenidoService impuestoRetenidoServic = null)
        {
            _conection = connection;
            this.configuracion = configuracion;
            // A null service argument makes the constructor build an ImpuestoRetenidoService over
            // the given connection and configuration.
            _impuestoRetenidoService = impuestoRetenidoServic ?? new ImpuestoRetenidoService(_conection, configuracion);
        }
        /// <summary>
        /// An empty list stores nothing; a null list throws inside the loop and is logged below.
        /// </summary>
        public void LoadCFDIToService(List<global::CFDI.src.Impuesto> impuestos, string IdGuidImpuesto, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                foreach (var impuestoRetenidox
                    in impuestos)
                {
                    Common.src.Entidades.ImpuestosRetenidos
                        impuestoRetenido = ImpuestoRetenidoExtension.MapingCFDIToModel(impuestoRetenidox
                            , UUID, TipoProcedencia, IdGuidImpuesto);
                    _impuestoRetenidoService.add(impuestoRetenido);
                }
            }
            catch (Exception ex)
            {
                // Stopping at the first error leaves earlier rows stored and later rows unsaved;
                // the exception is reduced to its message in the log.
                LoggerService.LogError("Error en cargar los datos de los impuestos retenidos | " + ex.Message);
            }
        }

        public async Task LoadCFDIToServiceAsync(List<global::CFDI.src.Impuesto> impuestos, string IdGuidImpuesto, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                foreach (var impuestoRetenidox
                    in impuestos)
                {
                    Common.src.Entidades.ImpuestosRetenidos
                        impuestoRetenido = ImpuestoRetenidoExtension.MapingCFDIToModel(impuestoRetenidox
                            , UUID, TipoProcedencia, IdGuidImpuesto);
                    // The next item is mapped only after this await finishes, so rows are written
                    // in list order.
                    await _impuestoRetenidoService.addAsync(impuestoRetenido);
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en cargar los datos de los impuestos retenidos | " + ex.Message);
            }
        }
    }
}
