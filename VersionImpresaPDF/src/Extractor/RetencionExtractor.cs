/*
 * Builds a RetencionModel for the printable version from a parsed Retencion document. The public
 * method first maps the top-level attributes through RetencionExtension. It then fills each
 * section (issuer, receiver, totals, fiscal stamp, period and each complement) with a private
 * helper that calls the matching extension mapper only when that source section exists, and
 * otherwise leaves the property null. The totals helper also appends every withheld tax, and the
 * technology-platform-services helper converts codes through CFDIUtil and builds a numbered list
 * of service details. Each call overwrites one instance field, so concurrent calls on a shared
 * instance would work on the same model.
 */
using Common.src.Model;
using Common.src.Model.Retencion;
using CFDI.src;
using CFDI.src.Complementos.ServiciosPlataformasTecnologicas;
using Common.src.Utilerias.CFDI;
using System;
using System.Collections.Generic;
using VersionImpresaPDF.src.Mappers.CFDIApi;
using VersionImpresaPDF.src.Mappers.Retenciones;
using API.CFDI.src.Retenciones;

namespace VersionImpresaPDF.src.Extractor
{
	public class RetencionExtractor
	{
        /// <summary>
        /// Holds the model under construction; it is reassigned at the start of every
        /// extraerCFDIRetencionModel call.
        /// </summary>
        RetencionModel model = null;

        /// <summary>
        /// A null retencion yields an empty RetencionModel, not null. Otherwise the base model from
        /// extraerRetencion replaces the empty one, and the section assignments fill it.
        /// </summary>
        public RetencionModel extraerCFDIRetencionModel(Retencion retencion)
        {
            try
            {
                model = new RetencionModel();

                if (retencion != null)
                {
                    // Must run before the section assignments below, because it replaces the
                    // object they write into and anything set earlier would be lost.
                    model = extraerRetencion(retencion);
                    model.Emisor = extrarEmisor(retencion);
                    model.Receptor = extrarReceptor(retencion);
                    model.TotalesRetencionModel = extrarTotales(retencion);
                    model.TimbreFiscal = extraerTimbreFiscal(retencion);
                    model.Periodo = extrarPeriodo(retencion);
                    model.Dividendos = extrarDividendo(retencion);
                    model.Premios = extrarPremios(retencion);
                    model.Intereses = extrarIntereses(retencion);
                    model.Enajenacion = extrarEnajenacion(retencion);
                    model.ArrendamientoEnFideicomiso = extrarArrendamoientoEnFideicomiso(retencion);
                    model.OperacionesConDerivados = extrarOperacionesConDerivados(retencion);
                    model.ServiciosPlataformasTecnologicas = extrarServiciosPlataformasTecnologicas(retencion);
                    model.InteresesHipotecarios = extraerInteresesHipotecariosModel(retencion);
                }
            }
            catch (Exception)
            {
                throw;
            }
            return model;

        }

        private RetencionModel extraerRetencion(Retencion retencion)
        {

            // Maps the document's own top-level attributes; the sections are left to the helpers
            // that follow.
            return RetencionExtension.MapingModel(retencion);
        }

        /// <summary>
        /// Returns null when the document has no totals, so the withheld-tax loop never runs
        /// without a model to add to.
        /// </summary>
        private TotalesRetencionModel extrarTotales(Retencion retencion)
        {
            TotalesRetencionModel model = null;
            if (retencion.getTotales() != null)
            {
                model = TotalesRetencionExtension.MapingCFDIToModel(retencion.getTotales());
            }
            // Repeats the totals null test so that model is non-null inside the loop; withheld
            // taxes are added in source order.
            if (retencion.getTotales() != null && retencion.getTotales().getRetenidos().Count > 0)
            {
                foreach (TotalesImpuestoRetenido tir in retencion.getTotales().getRetenidos())
                {
                    var tirModel = TotalesRetencionImpuestoRetenidoExtension.MapingCFDIToModel(tir);
                    // Appends to the list the mapper created on the totals model; existing entries
                    // are kept.
                    model.ImpuestosRetenidos.Add(tirModel);
                }
            }

            return model;
        }

        private PeriodoModel extrarPeriodo(Retencion retencion)
        {
            PeriodoModel model = null;
            if (retencion.getPeriodo() != null)
            {
                model = PeriodoExtension.MapingCFDIToModel(retencion.getPeriodo());
            }
            return model;
        }

        private DividendoModel extrarDividendo(Retencion retencion)
        {
            DividendoModel model = null;
            if (retencion.getDividendos() != null)
            {
                model = DividendosExtension.MapingCFDIToModel(retencion.getDividendos());
            }
            return model;
        }

        private ServiciosPlataformasTecnologicaModel extrarServiciosPlataformasTecnologicas(Retencion retencion)
        {
            ServiciosPlataformasTecnologicaModel model = null;
            // Uses a null-conditional call, so a null retencion also returns null here instead of
            // throwing.
            if (retencion?.getServiciosPlataformasTecnologicas() != null)
            {
                model = ServiciosPlataformasTecnologicasExtension.MapingCFDIToModel(retencion.getServiciosPlataformasTecnologicas());
                // Overwrites the raw periodicity code the mapper copied with CFDIUtil's converted
                // value.
                model.Periodicidad = CFDIUtil.convertPeriodicidadRetencionUtil(model.Periodicidad);
                // Whenever the complement exists the detail list is non-null, though it may be
                // empty.
                model.ListaDetallesDelServicios = extrarDetallesDelServicioModel(retencion);
            }
            return model;
        }

        private InteresesHipotecariosModel extraerInteresesHipotecariosModel(Retencion retencion)
        {
            InteresesHipotecariosModel model = null;
            if (retencion?.getInteresesHipotecarios() != null)
            {
                model = InteresesHipotecariosExtension.MapingCFDIToModel(retencion.getInteresesHipotecarios());
            }
            return model;
        }



        /// <summary>
        /// Always returns a list, never null; if the complement, its Servicios element or the
        /// detail collection is missing, the list is empty.
        /// </summary>
        private List<DetalleDelServicioModel> extrarDetallesDelServicioModel(Retencion retencion)
        {
            List<DetalleDelServicioModel> listaDetallesDelServicio = new List<DetalleDelServicioModel>();
            // The null-conditional chain stops at the first missing level, so each of the three
            // missing cases reaches the empty return.
            if (retencion.getServiciosPlataformasTecnologicas()?.getServicios()?.getDetallesDelServicio() != null)
            {
                // One-based position counter. For three details, EntidadDondePagaLaContribucion
                // becomes "1", "2" and "3" in document order, replacing whatever the mapper set.
                var iDetalleDelServicio = 1;
                foreach (DetallesDelServicio detalle in retencion.getServiciosPlataformasTecnologicas().getServicios().getDetallesDelServicio())
                {
                    var detalleModel = DetalleDelServicioExtension.MapingCFDIToModel(detalle);
                    // The payment form and the transferred tax type are converted after mapping,
                    // so the model carries CFDIUtil's values rather than the raw codes.
                    detalleModel.FormaPagoServ = CFDIUtil.convertFormaPagoRetencionUtil(detalleModel.FormaPagoServ);
                    detalleModel.ImpuestosTrasladadosImpuesto = CFDIUtil.convertTipoImpuestoRetencionUtil(detalleModel.ImpuestosTrasladadosImpuesto);
                    detalleModel.EntidadDondePagaLaContribucion = iDetalleDelServicio.ToString();
                    listaDetallesDelServicio.Add(detalleModel);
                    iDetalleDelServicio++;
                }
            }
            return listaDetallesDelServicio;
        }

        /// <summary>
        /// This and the following complement helpers share one pattern: null when the section is
        /// absent, otherwise the extension mapper's result with no further changes.
        /// </summary>
        private InteresModel extrarIntereses(Retencion retencion)
        {
            InteresModel model = null;
            if (retencion.getIntereses() != null)
            {
                model = InteresesExtension.MapingCFDIToModel(retencion.getIntereses());
            }
            return model;
        }

        private EnajenacionModel extrarEnajenacion(Retencion retencion)
        {
            EnajenacionModel model = null;
            // The share-sale section read here fills the model's Enajenacion property.
            if (retencion.getEnajenaciondeAcciones() != null)
            {
                model = EnajenacionExtension.MapingCFDIToModel(retencion.getEnajenaciondeAcciones());
            }
            return model;
        }

        private ArrendamientoEnFideicomisoModel extrarArrendamoientoEnFideicomiso(Retencion retencion)
        {
            ArrendamientoEnFideicomisoModel model = null;
            if (retencion.getArrendamientoEnFideicomiso() != null)
            {
                model = ArrendamientoEnFideicomisoExtension.MapingCFDIToModel(retencion.getArrendamientoEnFideicomiso());
            }
            return model;
        }

        private OperacionesConDerivadosModel extrarOperacionesConDerivados(Retencion retencion)
        {
            OperacionesConDerivadosModel model = null;
            if (retencion.getOperacionesConDerivados() != null)
            {
                model = OperacionesConDerivadoExtension.MapingCFDIToModel(retencion.getOperacionesConDerivados());
            }
            return model;
        }

        private PremioModel extrarPremios(Retencion retencion)
        {
            PremioModel model = null;
            if (retencion.getPremios() != null)
            {
                model = PremiosExtension.MapingCFDIToModel(retencion.getPremios());
            }
            return model;
        }

        /// <summary>
        /// Issuer section; stays null when the document has no issuer.
        /// </summary>
        private EmisorModel extrarEmisor(Retencion retencion)
        {
            EmisorModel model = null;
            if (retencion.getEmisor() != null)
            {
                model = EmisorExtension.MapingCFDIToModel(retencion.getEmisor());
            }
            return model;
        }

        private ReceptorModel extrarReceptor(Retencion retencion)
        {
            ReceptorModel model = null;
            if (retencion.getReceptor() != null)
            {
                model = ReceptorExtension.MapingCFDIToModel(retencion.getReceptor());
            }
            return model;
        }

        /// <summary>
        /// Fiscal stamp section; an unstamped document leaves TimbreFiscal null.
        /// </summary>
        private TimbreFiscalModel extraerTimbreFiscal(Retencion retencion)
        {
            TimbreFiscalModel model = null;
            if (retencion.getTimbreFiscal() != null)
            {
                model = TimbreFiscalExtension.MapingCFDIToModel(retencion.getTimbreFiscal());
            }
            return model;
        }
    }
}
