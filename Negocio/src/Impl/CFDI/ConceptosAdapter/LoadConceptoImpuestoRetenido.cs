/*
 * Turns the withheld taxes of one CFDI concept into ConceptoImpuestoRetenido records and stores
 * each through an IConceptoRetenidoService. Both methods map every list item with
 * ConceptoImpuestoRetenidoExtension, then add it. Each record carries the UUID, the procedencia
 * and the parent concept's id. The async method awaits each add. Errors are logged and not
 * rethrown, so a caller cannot tell a partial load from a full one.
 */
using Common.src.Entidades;
using Common.src.Enum;
using Negocio.src.Contratos;
using Negocio.src.Mappers.CFDIApi;
using Negocio.Servicio;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using Common.Loggin;
using Common.src.Model;
using Common.src.Model.Configuraciones;

namespace Negocio.src.Impl.CFDI.ConceptosAdapter
{
    public class LoadConceptoImpuestoRetenido
    {
        private readonly Configuracion configuracion;
        private IConceptoRetenidoService _conceptoRetenidoService;
        private IDbConnection _conection;
        /// <summary>
        /// If no service is passed, a ConceptoRetenidoService is built over the same connection and
        /// configuration.
        /// </summary>
        public LoadConceptoImpuestoRetenido(IDbConnection connection, Configuracion configuracion ,IConceptoRetenidoService conceptoRetenidoService = null)
        {
            _conection = connection;
            this.configuracion = configuracion;
            _conceptoRetenidoService = conceptoRetenidoService ?? new ConceptoRetenidoService(_conection, configuracion);
        }
        public void LoadCFDIToService(List<global::CFDI.src.Impuesto> impuestosRetenidos, string IdGuidConcepto, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                foreach (var impuesto in impuestosRetenidos)
                {
                    ConceptoImpuestoRetenido concepImpuestoRetenido = ConceptoImpuestoRetenidoExtension.MapingCFDIToModel(impuesto, UUID, TipoProcedencia, IdGuidConcepto);
                    _conceptoRetenidoService.add(concepImpuestoRetenido);
                }
            }
            catch (Exception ex)
            {
                // Any failure ends the loop: items already added stay stored, the rest are
                // skipped, and only ex.Message is logged. A null list also ends up here, since
                // foreach throws on it.
                LoggerService.LogError("Error en cargar los datos de los immpuestos retenidos del concepto | " + ex.Message);
            }
        }

        public async Task LoadCFDIToServiceAsync(List<global::CFDI.src.Impuesto> impuestosRetenidos, string IdGuidConcepto, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                foreach (var impuesto in impuestosRetenidos)
                {
                    ConceptoImpuestoRetenido concepImpuestoRetenido = ConceptoImpuestoRetenidoExtension.MapingCFDIToModel(impuesto, UUID, TipoProcedencia, IdGuidConcepto);
                    await _conceptoRetenidoService.addAsync(concepImpuestoRetenido);
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en cargar los datos de los immpuestos retenidos del concepto | " + ex.Message);
            }
        }
    }
}
