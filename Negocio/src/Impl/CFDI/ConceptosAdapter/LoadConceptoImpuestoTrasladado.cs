/*
 * Turns the transferred taxes of one CFDI concept into ConceptoImpuestoTrasladado records and
 * hands each to an IConceptoTrasladadoService. The sync and async methods run the same loop: map
 * with ConceptoImpuestoTrasladadoExtension, tagging the record with the UUID, procedencia and
 * concept id, then add it before moving to the next item. Exceptions are caught and logged, never
 * passed to the caller.
 */
using Common.Loggin;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Negocio.src.Mappers.Listados;
using Negocio.src.Mappers.CFDIApi;
using Negocio.Servicio;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Impl.CFDI.ConceptosAdapter
{
    public class LoadConceptoImpuestoTrasladado
    {
        private readonly Configuracion configuracion;
        private IConceptoTrasladadoService _impuestoTrasladado;
        private IDbConnection _conection;
        public LoadConceptoImpuestoTrasladado(IDbConnection connection, Configuracion configuracion,IConceptoTrasladadoService conceptoTrasladadoService = null)
        {
            _conection = connection;
            this.configuracion = configuracion;
            // A caller may supply its own service; otherwise a ConceptoTrasladadoService is
            // created on the connection and configuration given here.
            _impuestoTrasladado = conceptoTrasladadoService ?? new ConceptoTrasladadoService(_conection, configuracion);
        }

        /// <summary>
        /// IdGuidConcepto becomes the parent key on every record; an empty list stores nothing and
        /// returns normally.
        /// </summary>
        public void LoadCFDIToService(List<global::CFDI.src.Impuesto> impuestosTrasladados, string IdGuidConcepto, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                foreach (var impuestoTrasladado in impuestosTrasladados)
                {
                    ConceptoImpuestoTrasladado concepImpuestoTrasladado = 
                        ConceptoImpuestoTrasladadoExtension.
                            MapingCFDIToModel(impuestoTrasladado, UUID, TipoProcedencia, IdGuidConcepto);
                    _impuestoTrasladado.add(concepImpuestoTrasladado);
                }
            }
            catch (Exception ex)
            {
                // The first failing item stops the loop, leaving earlier records stored; the log
                // keeps only the exception message, not the stack trace.
                LoggerService.LogError("Error en cargar los datos de los impuestos trasladados del concepto | " + ex.Message);
            }
        }

        public async Task LoadCFDIToServiceAsync(List<global::CFDI.src.Impuesto> impuestosTrasladados, string IdGuidConcepto, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                foreach (var impuestoTrasladado in impuestosTrasladados)
                {
                    ConceptoImpuestoTrasladado concepImpuestoTrasladado = ConceptoImpuestoTrasladadoExtension.MapingCFDIToModel(impuestoTrasladado, UUID, TipoProcedencia, IdGuidConcepto);
                    // Each add is awaited before the next item is mapped, so writes never overlap
                    // and follow list order.
                    await _impuestoTrasladado.addAsync(concepImpuestoTrasladado);
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en cargar los datos de los impuestos trasladados del concepto | " + ex.Message);
            }

        }
    }
}
