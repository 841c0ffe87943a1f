/*
 * Converts a parsed CFDI.src.Comprobante into a ComprobanteModel tree by calling a static
 * MapingCFDIToModel mapper for each source node and then filling in the nested lists and
 * sub-objects itself. The public entry point first maps the comprobante header to get a root
 * model. It then calls one private extractor per section (related documents, issuer, recipient,
 * line items, taxes, stamp, payments, payroll 1.1 and 1.2, local taxes, global information) and
 * attaches each result to that root. Each extractor reads only the comprobante passed to it and
 * returns a new object, so they depend on each other only in that the root must exist first. Most
 * extractors return null for an absent section, but several return an empty object or list
 * instead.
 */
using Common.src.Model;
using Common.src.Model.Impuestos_locales;
using Common.src.Model.Pago;
using System;
using System.Collections.Generic;
using VersionImpresaPDF.src.Mappers.CFDIApi.Pagos;

namespace VersionImpresaPDF.src.Adaptador
{
    /// <summary>
    /// One instance can convert any number of comprobantes in turn; each call builds a new model
    /// tree and shares nothing with earlier calls except the model field.
    /// </summary>
    public class CFDIExtractor
    {
        /// <summary>
        /// Holds the result of the most recent conversion; it is reassigned at the start of every
        /// call to extraerCFDIToComprobanteModel and returned at its end, so an earlier result
        /// object is never modified by a later call.
        /// </summary>
        ComprobanteModel model = null;
        /// <summary>
        /// Returns an empty ComprobanteModel when comprobante is null, otherwise the header model
        /// with every section attached. Any exception thrown by a getter or mapper reaches the
        /// caller unchanged.
        /// </summary>
        public ComprobanteModel extraerCFDIToComprobanteModel(CFDI.src.Comprobante comprobante)
        {
            try
            {
                // This instance survives as the result only when comprobante is null; for a
                // non-null input it is replaced on the next step by the mapper's root.
                model = new ComprobanteModel();
                if (comprobante != null)
                {
                    // Must run before every assignment below, because they set properties on the
                    // object returned here; the later assignments need this root to be non-null.
                    model = extraerComprobante(comprobante);
                    // Two properties are filled from the same getListaCFDIRelacionados source:
                    // this one holds a single group model, and the next one holds one model per
                    // group.
                    model.CFDIRelacionados = extrarCFDIRelacionados(comprobante);
                    model.ListaCFDIRelacionados = extrarListaCFDIRelacionados(comprobante);
                    model.Emisor = extrarEmisor(comprobante);
                    model.Receptor = extrarReceptor(comprobante);
                    model.Conceptos = extrarConceptos(comprobante);
                    model.ImpuestoModel = extrarImpuestos(comprobante);
                    model.TimbreFiscal = extraerTimbreFiscal(comprobante);
                    // Payments, payroll 1.1 and payroll 1.2 are extracted whatever kind of
                    // document this is. The absent payroll versions come back as empty models, not
                    // null, while absent payments come back as null.
                    model.Pagos = extraerPagos(comprobante);
                    model.Nomina11 = extrarNomina11(comprobante);
                    model.Nomina12 = extrarNomina12(comprobante);
                    // Never null: a comprobante without local taxes still gets an
                    // ImpuestoLocalModel whose totals keep their defaults.
                    model.ImpuestoLocalModel = extraerImpuestosLocales(comprobante);
                    model.InformacionGlobal = extrarInformacionGlobal(comprobante);
                }
            }
            catch (Exception)
            {
                // A bare throw rethrows the same exception with its original stack trace, so the
                // catch leaves what the caller sees unchanged.
                throw;
            }
            return model;

        }

        private ComprobanteModel extraerComprobante(CFDI.src.Comprobante comprobante)
        {
            // The returned object becomes the root that the entry point attaches every section to.
            return src.Mappers.CFDIApi.ComprobanteExtension.MapingCFDIToModel(comprobante);
        }

        /// <summary>
        /// Always returns an object, never null. With no local-tax node, the two totals keep the
        /// default values of a new ImpuestoLocalModel.
        /// </summary>
        private ImpuestoLocalModel extraerImpuestosLocales(CFDI.src.Comprobante comprobante)
        {
            ImpuestoLocalModel impuestoLocalModel = new ImpuestoLocalModel();
            // The null check covers the later calls to getImporteImpuestoLocal, which re-read the
            // same node to copy both totals.
            if (comprobante.getImporteImpuestoLocal() != null)
            {
                impuestoLocalModel.TotalImmpuestosRetenidos = comprobante.getImporteImpuestoLocal().getTotalImpuestoRetenido();
                impuestoLocalModel.TotalImpuestosTrasladados = comprobante.getImporteImpuestoLocal().getTotalImpuestoTrasladado();
            }
            return impuestoLocalModel;
        }

        /// <summary>
        /// Walks every related-documents group, but each iteration replaces cfdiRelacionadosModel,
        /// so the value returned is the last group's model. For example, with groups A then B, A's
        /// model is built and dropped and B's is returned. Returns null when the source list is
        /// null or empty.
        /// </summary>
        private CFDIRelacionadosModel extrarCFDIRelacionados(CFDI.src.Comprobante comprobante)
        {
            CFDIRelacionadosModel cfdiRelacionadosModel = null;
            List<CFDIRelacionadoModel> relacionadoModels = new List<CFDIRelacionadoModel>();
            List<CFDI.src.CFDIRelacionados> cFDIRelacionados = comprobante.getListaCFDIRelacionados();
            if (cFDIRelacionados != null)
            {
                foreach (CFDI.src.CFDIRelacionados relacionados in cFDIRelacionados)
                {
                    cfdiRelacionadosModel = src.Mappers.CFDIApi.CFDIRelacionadosExtension.MapingCFDIToModel(relacionados);
                    // A new list for each group keeps one group's related documents out of the
                    // next group's model.
                    relacionadoModels = new List<CFDIRelacionadoModel>();
                    List<CFDI.src.CFDIRelacionado> relacionado = relacionados.getCFDIRelacionado();
                    if (relacionado != null)
                    {
                        // A group whose child list is null or empty skips the assignment below, so
                        // its model keeps whatever CFDIRelacionado value the group mapper set.
                        if (relacionado.Count > 0)
                        {
                            foreach (CFDI.src.CFDIRelacionado cFDIRelacionado in relacionado)
                            {
                                relacionadoModels.Add(src.Mappers.CFDIApi.CFDIRelacionadoExtension.MapingCFDIToModel(cFDIRelacionado));
                            }
                            // Attaches the list of the related documents from this group only.
                            cfdiRelacionadosModel.CFDIRelacionado = relacionadoModels;

                        }
                    }
                }
            }

            return cfdiRelacionadosModel;
        }
        /// <summary>
        /// Keeps every group: one entry per group in source order, built with the V40 mapper.
        /// Returns an empty list, not null, when there are none, unlike extrarCFDIRelacionados.
        /// </summary>
        private List<CFDIRelacionadosModel> extrarListaCFDIRelacionados(CFDI.src.Comprobante comprobante)
        {

            List<CFDIRelacionadosModel> cfdiRelacionadosModelv40 = new List<CFDIRelacionadosModel>();
            List<CFDI.src.CFDIRelacionados> cFDIRelacionados = comprobante.getListaCFDIRelacionados();
            if (cFDIRelacionados != null)
            {
                foreach (CFDI.src.CFDIRelacionados relacionados in cFDIRelacionados)
                {

                    // Child CFDIRelacionado items are not walked here, in contrast to
                    // extrarCFDIRelacionados, which maps and attaches them itself.
                    cfdiRelacionadosModelv40.Add(src.Mappers.CFDIApi.CFDIRelacionadosExtension.MapingCFDIToModelV40(relacionados));
                }
            }
          

            return cfdiRelacionadosModelv40;
        }

        /// <summary>
        /// Returns null when the comprobante has no issuer node, so code reading model.Emisor has
        /// to handle null.
        /// </summary>
        private EmisorModel extrarEmisor(CFDI.src.Comprobante comprobante)
        {
            EmisorModel emisor = null;
            if (comprobante.getEmisor() != null)
            {
                emisor = src.Mappers.CFDIApi.EmisorExtension.MapingCFDIToModel(comprobante.getEmisor());
            }
            return emisor;
        }

        /// <summary>
        /// Null when getReceptor returns null; otherwise the mapped recipient.
        /// </summary>
        private ReceptorModel extrarReceptor(CFDI.src.Comprobante comprobante)
        {
            ReceptorModel receptor = null;
            if (comprobante.getReceptor() != null)
            {
                receptor = src.Mappers.CFDIApi.ReceptorExtension.MapingCFDIToModel(comprobante.getReceptor());
            }
            return receptor;
        }

        /// <summary>
        /// Null when the comprobante carries no global-information node; otherwise the mapped node.
        /// </summary>
        private InformacionGlobalModel extrarInformacionGlobal(CFDI.src.Comprobante comprobante)
        {
            InformacionGlobalModel informacionGlobal = null;
            if (comprobante.getInformacionGlobal() != null)
            {
                informacionGlobal = src.Mappers.CFDIApi.InformacionGlobalExtension.MapingCFDIToModel(comprobante.getInformacionGlobal());
            }
            return informacionGlobal;
        }

        /// <summary>
        /// Builds one ConceptoModel per line item in source order. It then fills in transferred and
        /// withheld taxes, third-party data, property account numbers and customs numbers.
        /// getConceptos must return a list; an empty list gives an empty result.
        /// </summary>
        private List<ConceptoModel> extrarConceptos(CFDI.src.Comprobante comprobante)
        {
            List<ConceptoModel> conceptosModel = new List<ConceptoModel>();
            foreach (CFDI.src.Concepto concepto in comprobante.getConceptos())
            {
                ConceptoModel conceptoModel = src.Mappers.CFDIApi.ConceptosExtension.MapingCFDIToModel(concepto);
                List<CFDI.src.Impuesto> impuestoTrasladados = concepto.getImpuestoTrasladado();
                if (impuestoTrasladados != null)
                {
                    // Null and empty tax lists both skip the assignment, so a line item without
                    // transferred taxes keeps the mapper's value instead of getting an empty list.
                    if (impuestoTrasladados.Count > 0)
                    {
                        List<ConceptoImpuestoTrasladadoModel> impuestoTrasladadoModels = new List<ConceptoImpuestoTrasladadoModel>();
                        foreach (CFDI.src.Impuesto impuesto in impuestoTrasladados)
                        {
                            impuestoTrasladadoModels.Add(src.Mappers.CFDIApi.ConceptoImpuestoTrasladadoExtension.MapingCFDIToModel(impuesto));
                        }
                        conceptoModel.ConceptoImpuestosTrasladados = impuestoTrasladadoModels;
                    }
                }
                List<CFDI.src.Impuesto> impuestosRetenidos = concepto.getImpuestoRetenido();
                if (impuestosRetenidos != null)
                {
                    // Same rule for withheld taxes: the list is set only when at least one
                    // withheld tax exists.
                    if (impuestosRetenidos.Count > 0)
                    {
                        List<ConceptoImpuestoRetenidoModel> impuestoRetenidoModels = new List<ConceptoImpuestoRetenidoModel>();
                        foreach (CFDI.src.Impuesto impuesto in impuestosRetenidos)
                        {
                            impuestoRetenidoModels.Add(src.Mappers.CFDIApi.ConceptoImpuestoRetenidoExtension.MapingCFDIToModel(impuesto));
                        }
                        conceptoModel.ConceptoImpuestosRetenidos = impuestoRetenidoModels;
                    }
                }
                CFDI.src.ACuentaTercerosCFDI aCuentaTercerosCFDI = concepto.getACuentaTerceros();
                // The four third-party fields are copied only when the node exists; otherwise they
                // stay as the concept mapper left them.
                if (aCuentaTercerosCFDI != null)
                {
                    conceptoModel.NombreACuentaTerceros = aCuentaTercerosCFDI.getNombreACuentaTerceros();
                    conceptoModel.RfcACuentaTerceros = aCuentaTercerosCFDI.getRfcACuentaTerceros();
                    conceptoModel.RegimenFiscalACuentaTerceros = aCuentaTercerosCFDI.getRegimenFiscalACuentaTerceros();
                    conceptoModel.DomicilioFiscalACuentaTerceros = aCuentaTercerosCFDI.getDomicilioFiscalACuentaTerceros();
                }
                List<CFDI.src.CuentaPredial> cuentaPredialsList = concepto.getListaCuentaPredial();
                if (cuentaPredialsList != null)
                {
                    foreach (CFDI.src.CuentaPredial item in cuentaPredialsList)
                    {
                        // Appends each number followed by Environment.NewLine to the current
                        // value. In C# a null string concatenates as empty, so if the property
                        // starts null, accounts 111 and 222 give 111, newline, 222, newline,
                        // ending with a trailing newline.
                        conceptoModel.NumeroCuentaPredial = conceptoModel.NumeroCuentaPredial + item.getNumero() + Environment.NewLine;
                    }
                }

                List<CFDI.src.InformacionAduanera> informacionesAduaneras = concepto.getInformacionAduaneras();
                if (informacionesAduaneras != null)
                {
                    foreach (CFDI.src.InformacionAduanera item in informacionesAduaneras)
                    {
                        // Same accumulation for customs entries: the getNumeroPedimiento value of
                        // each entry goes on its own line, appended after any value the mapper
                        // already set.
                        conceptoModel.InformacionAduaneras = conceptoModel.InformacionAduaneras + item.getNumeroPedimiento() + Environment.NewLine;
                    }
                }

                conceptosModel.Add(conceptoModel);
            }
            return conceptosModel;
        }

        /// <summary>
        /// Returns null when there is no tax summary. Otherwise each list is replaced whenever its
        /// source is non-null, even if it is empty, unlike extrarConceptos, which skips empty
        /// lists.
        /// </summary>
        private ImpuestoModel extrarImpuestos(CFDI.src.Comprobante comprobante)
        {
            ImpuestoModel impuestoModel = null;
            if (comprobante.getImporteImpuesto() != null)
            {
                impuestoModel = src.Mappers.CFDIApi.ImpuestosExtension.MapingCFDIToModel(comprobante.getImporteImpuesto());
                List<CFDI.src.Impuesto> impuestoTrasladados = comprobante.getImporteImpuesto().getTrasladados();
                if (impuestoTrasladados != null)
                {
                    List<ImpuestosTrasladadosModel> impuestosTrasladadosModels = new List<ImpuestosTrasladadosModel>();
                    foreach (CFDI.src.Impuesto impuesto in impuestoTrasladados)
                    {
                        impuestosTrasladadosModels.Add(src.Mappers.CFDIApi.ImpuestoTrasladadoExtension.MapingCFDIToModel(impuesto));
                    }
                    // Order matches the source list; one ImpuestosTrasladadosModel per transferred
                    // tax.
                    impuestoModel.ImpuestosTrasladados = impuestosTrasladadosModels;
                }
                List<CFDI.src.Impuesto> impuestosRetenidos = comprobante.getImporteImpuesto().getRetenidos();
                if (impuestosRetenidos != null)
                {
                    List<ImpuestosRetenidosModel> impuestosRetenidosModels = new List<ImpuestosRetenidosModel>();
                    foreach (CFDI.src.Impuesto impuesto in impuestosRetenidos)
                    {
                        impuestosRetenidosModels.Add(src.Mappers.CFDIApi.ImpuestoRetenidoExtension.MapingCFDIToModel(impuesto));
                    }
                    // Withheld taxes are mapped with their own mapper into a separate list,
                    // parallel to the transferred ones above.
                    impuestoModel.ImpuestosRetenidos = impuestosRetenidosModels;
                }
            }
            return impuestoModel;
        }

        /// <summary>
        /// Null when getTimbreFiscal returns null; otherwise the mapped stamp.
        /// </summary>
        private TimbreFiscalModel extraerTimbreFiscal(CFDI.src.Comprobante comprobante)
        {
            TimbreFiscalModel timbreFiscalModel = null;
            if (comprobante.getTimbreFiscal() != null)
            {
                timbreFiscalModel = src.Mappers.CFDIApi.TimbreFiscalExtension.MapingCFDIToModel(comprobante.getTimbreFiscal());
            }
            return timbreFiscalModel;
        }

        /// <summary>
        /// Returns null without a payments complement. Otherwise it maps the complement header, its
        /// totals and each payment with its related documents and taxes. A nested list is set
        /// whenever its source is non-null, so an empty source gives an empty list and a null
        /// source leaves the property as mapped.
        /// </summary>
        private PagosModel extraerPagos(CFDI.src.Comprobante comprobante)
        {
            PagosModel pagosModel = null;
            if (comprobante.getPagos() != null)
            {
                pagosModel = PagosExtension.MapingCFDIToModel(comprobante.getPagos());
                List<CFDI.src.Complementos.Pago_.Pago> pagoList = comprobante.getPagos().getPagos();
                TotalesModel totalesModel = null;
                if (comprobante.getPagos().getTotales() != null)
                {
                    totalesModel = TotalesExtension.MapingCFDIToModel(comprobante.getPagos().getTotales());
                }
                // Assigned unconditionally, so a complement without a totals node ends with
                // Totales set to null, replacing any value the header mapper set.
                pagosModel.Totales = totalesModel;
                if (pagoList != null)
                { 
                    List<PagoModel> pagoModelList = new List<PagoModel>();
                    foreach (CFDI.src.Complementos.Pago_.Pago item in pagoList)
                    {
                        PagoModel pagoModel = PagoExtension.MapingCFDIToModel(item);
                        List<CFDI.src.Complementos.Pagos.DocumentoRelacionado> documentoRelacionadoList = item.getDocumentosRelacionados();
                        // A payment can carry taxes in two shapes, a list of ImpuestosP and a list
                        // of ImporteImpuesto; both are converted further down into lists of
                        // PagoImpuestoModel.
                        List<CFDI.src.Complementos.Pagos.ImpuestosP> impuestosPs = item.getImpuestoP();
                        List<CFDI.src.ImporteImpuesto> importeImpuestos = item.getImporteImpuesto();

                        if (documentoRelacionadoList != null)
                        {
                            List<DocumentoRelacionadoModel> documentoRelacionadoModels = new List<DocumentoRelacionadoModel>();
                            foreach (CFDI.src.Complementos.Pagos.DocumentoRelacionado documentoRelacionado in documentoRelacionadoList)
                            {
                                DocumentoRelacionadoModel documentoRelacionadoModel = DocumentoRelacionadosExtension.MapingCFDIToModel(documentoRelacionado);

                                // The withholdings and transfers of each related document go into
                                // separate lists; a null source leaves the matching property
                                // unset.
                                List<CFDI.src.Complementos.Pagos.ImpuestosDR> impuestosDRs = documentoRelacionado.getRetencionesDR();
                                if (impuestosDRs != null)
                                {
                                    List<PagoRetencionesDRModel> pagoRetencionesDRModels = new List<PagoRetencionesDRModel>();
                                    foreach (CFDI.src.Complementos.Pagos.ImpuestosDR dr in impuestosDRs)
                                    {
                                        pagoRetencionesDRModels.Add(src.Mappers.CFDIApi.Pagos.PagoRetencionesDRExtension.MapingCFDIToModel(dr));
                                    }
                                    documentoRelacionadoModel.PagoRetencionDR = pagoRetencionesDRModels;
                                }
                                List<CFDI.src.Complementos.Pagos.ImpuestosDR> impuestosDRsT = documentoRelacionado.getTrasladosDR();
                                if (impuestosDRsT != null)
                                {
                                    List<PagoTrasladosDRModel> pagoTrasladosDRModels = new List<PagoTrasladosDRModel>();
                                    foreach (CFDI.src.Complementos.Pagos.ImpuestosDR dr in impuestosDRsT)
                                    {
                                        pagoTrasladosDRModels.Add(src.Mappers.CFDIApi.Pagos.PagoTrasladosDRExtension.MapingCFDIToModel(dr));
                                    }
                                    documentoRelacionadoModel.PagoTrasladadoDR = pagoTrasladosDRModels;
                                }




                                // Related documents keep source order, one model per source entry.
                                documentoRelacionadoModels.Add(documentoRelacionadoModel);
                            }

                            pagoModel.DocumentoRelacionados = documentoRelacionadoModels;
                        }

                        // First of two possible writers of pagoModel.Impuestos; the ImpuestosP
                        // block below runs later and wins when both sources are present.
                        if (importeImpuestos != null)
                        {
                            List<PagoImpuestoModel> pagoImpuestos = new List<PagoImpuestoModel>();
                            foreach (CFDI.src.ImporteImpuesto importeImpuesto in importeImpuestos)
                            {
                                PagoImpuestoModel pagoImpuestoModel = PagoImpuestoExtension.MapingCFDIToModel(importeImpuesto);

                                // Each ImporteImpuesto entry carries its own transferred and
                                // withheld lists, mapped into the trasladado and retenido lists of
                                // its PagoImpuestoModel.
                                List<CFDI.src.Impuesto> impuestoTrasladados = importeImpuesto.getTrasladados();
                                if (impuestoTrasladados != null)
                                {
                                    List<PagoImpuestoTrasladadoModel> pagoTrasladados = new List<PagoImpuestoTrasladadoModel>();
                                    foreach (CFDI.src.Impuesto impuesto in impuestoTrasladados)
                                    {
                                        pagoTrasladados.Add(PagoImpuestoTrasladadoExtension.MapingCFDIToModel(impuesto));
                                    }
                                    pagoImpuestoModel.PagoImpuestosTrasladados = pagoTrasladados;
                                }

                                List<CFDI.src.Impuesto> impuestosRetenidos = importeImpuesto.getRetenidos();
                                if (impuestosRetenidos != null)
                                {
                                    List<PagoImpuestoRetenidoModel> pagoRetenidos = new List<PagoImpuestoRetenidoModel>();
                                    foreach (CFDI.src.Impuesto impuesto in impuestosRetenidos)
                                    {
                                        pagoRetenidos.Add(PagoImpuestoRetenidoExtension.MapingCFDIToModel(impuesto));
                                    }
                                    pagoImpuestoModel.PagoImpuestosRetenidos = pagoRetenidos;
                                }

                                pagoImpuestos.Add(pagoImpuestoModel);
                            }

                            pagoModel.Impuestos = pagoImpuestos;
                        }

                        // If a payment has both source lists, this block replaces the Impuestos
                        // list set above. For example, 2 ImporteImpuesto entries and 1 ImpuestosP
                        // entry leave the payment with a single, ImpuestosP-based entry.
                        if (impuestosPs != null)
                        {
                            List<PagoImpuestoModel> impuestosP = new List<PagoImpuestoModel>();
                            foreach (CFDI.src.Complementos.Pagos.ImpuestosP impuestoP in impuestosPs)
                            {
                                // TrasladoP and RetencionP items are mapped into the same
                                // PagoImpuestoTrasladadoModel and PagoImpuestoRetenidoModel types
                                // used for ImporteImpuesto above, so both sources produce the same
                                // shape.
                                PagoImpuestoModel pagoImpuestoModel = PagoImpuestosPExtension.MapingCFDIToModel(impuestoP);

                                List<CFDI.src.Complementos.Pagos.TrasladoP> trasladoPs = impuestoP.getTrasladoP();
                                if (trasladoPs != null)
                                {
                                    List<PagoImpuestoTrasladadoModel> impuestosTrasladadosP = new List<PagoImpuestoTrasladadoModel>();
                                    foreach (CFDI.src.Complementos.Pagos.TrasladoP trasladoP in trasladoPs)
                                    {
                                        impuestosTrasladadosP.Add(TrasladosPExtension.MapingCFDIToModel(trasladoP));
                                    }
                                    pagoImpuestoModel.PagoImpuestosTrasladados = impuestosTrasladadosP;
                                }

                                List<CFDI.src.Complementos.Pagos.RetencionP> retencionPs = impuestoP.getRetencionP();
                                if (retencionPs != null)
                                {
                                    List<PagoImpuestoRetenidoModel> impuestosRetenidosP = new List<PagoImpuestoRetenidoModel>();
                                    foreach (CFDI.src.Complementos.Pagos.RetencionP retencionP in retencionPs)
                                    {
                                        impuestosRetenidosP.Add(RetencionPExtension.MapingCFDIToModel(retencionP));
                                    }
                                    pagoImpuestoModel.PagoImpuestosRetenidos = impuestosRetenidosP;
                                }

                                impuestosP.Add(pagoImpuestoModel);
                            }

                            pagoModel.Impuestos = impuestosP;
                        }
                        pagoModelList.Add(pagoModel);
                    }
                    // When the complement's payment list is null, Pagos keeps whatever the header
                    // mapper set.
                    pagosModel.Pagos = pagoModelList;
                }
            }
            return pagosModel;
        }

        /// <summary>
        /// Returns a new empty model when there is no 1.1 payroll node. Otherwise it returns
        /// whatever the header mapper produces; if that is null, the sub-sections are skipped and
        /// null is returned.
        /// </summary>
        private Common.src.Model.Nomina._1_1.NominaModel extrarNomina11(CFDI.src.Comprobante comprobante)
        {
            Common.src.Model.Nomina._1_1.NominaModel nominaModel = new Common.src.Model.Nomina._1_1.NominaModel();
           
            CFDI.src.Complementos.Nomina.NominaComprobante nominaComprobante = comprobante.getNominaV11();
            if (nominaComprobante != null)
            {
                nominaModel = src.Mappers.CFDIApi.Nomina11.NominaExtension.MapingCFDIToModel(nominaComprobante);
                if (nominaModel != null)
                {
                    if (nominaComprobante.getPercepciones() != null)
                    {
                        Common.src.Model.Nomina._1_1.PercepcionesModel percepcionesModel = src.Mappers.CFDIApi.Nomina11.PercepcionesExtension.MapingCFDIToModel(nominaComprobante.getPercepciones());
                        // The perceptions model is attached only when its mapper returns non-null.
                        // A non-null model whose detail list is null is still attached, without
                        // its Percepciones list being set.
                        if (percepcionesModel != null)
                        {
                            List<CFDI.src.Complementos.Nomina.DetalleNomina> percepciones = nominaComprobante.getPercepciones().getPercepciones();
                            if (percepciones != null)
                            {
                                List<Common.src.Model.Nomina._1_1.PercepcionModel> percepcionModels = new List<Common.src.Model.Nomina._1_1.PercepcionModel>();
                                foreach (CFDI.src.Complementos.Nomina.DetalleNomina detalle in percepciones)
                                {
                                    percepcionModels.Add(src.Mappers.CFDIApi.Nomina11.PercepcionExtension.MapingCFDIToModel(detalle));
                                }
                                percepcionesModel.Percepciones = percepcionModels;
                            }
                            nominaModel.Percepciones = percepcionesModel;
                        }
                    }
                    if (nominaComprobante.getDeducciones() != null)
                    {
                        // Deductions follow the same pattern as perceptions: getDeduccions
                        // supplies the detail rows, and the model is attached only when its mapper
                        // returns non-null.
                        Common.src.Model.Nomina._1_1.DeduccionesModel deduccionesModel = src.Mappers.CFDIApi.Nomina11.DeduccionesExtension.MapingCFDIToModel(nominaComprobante.getDeducciones());
                        if (deduccionesModel != null)
                        {
                            List<CFDI.src.Complementos.Nomina.DetalleNomina> deduccions = nominaComprobante.getDeducciones().getDeduccions();
                            if (deduccions != null)
                            {
                                List<Common.src.Model.Nomina._1_1.DeduccionModel> deduccionModels = new List<Common.src.Model.Nomina._1_1.DeduccionModel>();
                                foreach (CFDI.src.Complementos.Nomina.DetalleNomina deduccion in deduccions)
                                {
                                    deduccionModels.Add(src.Mappers.CFDIApi.Nomina11.DeduccionExtension.MapingCFDIToModel(deduccion));
                                }
                                deduccionesModel.Deducciones = deduccionModels;
                            }
                            nominaModel.Deducciones = deduccionesModel;
                        }
                    }

                    // Incapacities and overtime are plain lists on the payroll node and go
                    // straight onto the model, with no wrapper model as perceptions and deductions
                    // have.
                    List<CFDI.src.Complementos.Nomina.Incapacidad> incapacidades = nominaComprobante.getIncapacidades();
                    if (incapacidades!=null)
                    {
                        List<Common.src.Model.Nomina._1_1.IncapacidadModel> incapacidadModels = new List<Common.src.Model.Nomina._1_1.IncapacidadModel>();
                        foreach (CFDI.src.Complementos.Nomina.Incapacidad incapacidad in incapacidades)
                        {
                            incapacidadModels.Add(src.Mappers.CFDIApi.Nomina11.IncapacidadExtension.MapingCFDIToModel(incapacidad));
                        }
                        nominaModel.Incapacidades = incapacidadModels;
                    }

                    List<CFDI.src.Complementos.Nomina.HoraExtra> horaExtras = nominaComprobante.getHorasExtra();
                    if (horaExtras!=null)
                    {
                        List<Common.src.Model.Nomina._1_1.HorasExtraModel> horasExtraModels = new List<Common.src.Model.Nomina._1_1.HorasExtraModel>();
                        foreach (CFDI.src.Complementos.Nomina.HoraExtra item in horaExtras)
                        {
                            horasExtraModels.Add(src.Mappers.CFDIApi.Nomina11.HorasExtraExtension.MapingCFDIToModel(item));
                        }
                        nominaModel.HorasExtras = horasExtraModels;
                    }
                }
            }
            return nominaModel;
        }

        /// <summary>
        /// Only the first element of the 1.2 payroll list is converted; any further payroll nodes
        /// on the same comprobante are ignored. Returns a new empty model when the list is null or
        /// empty, and the header mapper's value, possibly null, otherwise.
        /// </summary>
        private Common.src.Model.Nomina._1_2.NominaModel extrarNomina12(CFDI.src.Comprobante comprobante)
        {
            Common.src.Model.Nomina._1_2.NominaModel nominaModel = new Common.src.Model.Nomina._1_2.NominaModel();
            List<CFDI.src.Complementos.Nomina.NominaComprobante> nominaComprobante = comprobante.getListaNominaV12();
            if (nominaComprobante != null)
            {
                if (nominaComprobante.Count>0)
                {
                    nominaModel = src.Mappers.CFDIApi.Nomina12.NominaExtension.MapingCFDIToModel(nominaComprobante[0]);

                    if (nominaModel != null)
                    {
                        // The employer and employee nodes are read as fields of the payroll node,
                        // not through getters like the other sections.
                        CFDI.src.Complementos.Nomina.Patron patron = nominaComprobante[0].emisor;
                        if (patron!=null)
                        {
                            Common.src.Model.Nomina._1_2.PatronModel patronModel = src.Mappers.CFDIApi.Nomina12.PatronExtension.MapingCFDIToModel(patron);
                            if (patronModel!=null)
                            {
                                if (patron.getEntidad() != null)
                                {
                                    patronModel.EntidadSNCFModel = src.Mappers.CFDIApi.Nomina12.EntidadSNCFExtension.MapingCFDIToModel(patron.getEntidad());
                                }
                            }
                            // Set even when the employer mapper returned null, so Emisor can be
                            // null although the source had an employer node.
                            nominaModel.Emisor = patronModel;
                        }

                        CFDI.src.Complementos.Nomina.Empleado empleado = nominaComprobante[0].receptor;
                        if (empleado!=null)
                        {
                            Common.src.Model.Nomina._1_2.EmpleadoModel empleadoModel = src.Mappers.CFDIApi.Nomina12.EmpleadoExtension.MapingCFDIToModel(empleado);
                            if (empleadoModel!=null)
                            {
                                List<Common.src.Model.Nomina._1_2.SubContratacionModel> subContratacionModels = new List<Common.src.Model.Nomina._1_2.SubContratacionModel>();
                                // subContrataciones is enumerated without a null check, so the
                                // employee node has to supply a list, empty when there are no
                                // subcontracting entries.
                                foreach (CFDI.src.Complementos.Nomina.SubContracion subContracion in empleado.subContrataciones)
                                {
                                    subContratacionModels.Add(src.Mappers.CFDIApi.Nomina12.SubContratacionExtension.MapingCFDIToModel(subContracion));
                                }

                                empleadoModel.SubContrataciones = subContratacionModels;
                            }
                            // As with the employer, Receptor is assigned whatever the employee
                            // mapper returned, null included.
                            nominaModel.Receptor = empleadoModel;
                        }

                        //PERCEPCIONES
                        CFDI.src.Complementos.Nomina.Percepciones percepciones = nominaComprobante[0].getPercepciones();
                        if (percepciones!=null)
                        {
                            Common.src.Model.Nomina._1_2.PercepcionesModel percepcionesModel = src.Mappers.CFDIApi.Nomina12.PercepcionesExtension.MapingCFDIToModel(percepciones);

                            if (percepcionesModel!=null)
                            {
                                List<CFDI.src.Complementos.Nomina.DetalleNomina> detalleNominas = percepciones.getPercepciones();
                                if (detalleNominas!=null)
                                {
                                    List<Common.src.Model.Nomina._1_2.PercepcionModel> percepcionModels = new List<Common.src.Model.Nomina._1_2.PercepcionModel>();
                                    foreach (CFDI.src.Complementos.Nomina.DetalleNomina detalle in detalleNominas)
                                    {
                                        // Each perception detail may carry shares-or-titles data
                                        // and its own overtime list. percepcionModel is
                                        // dereferenced for both, so this mapper has to return
                                        // non-null.
                                        Common.src.Model.Nomina._1_2.PercepcionModel percepcionModel = src.Mappers.CFDIApi.Nomina12.PercepcionExtension.MapingCFDIToModel(detalle);

                                        CFDI.src.Complementos.Nomina.AccionesTitulo accionesTitulo = detalle.getAccionesTitulo();
                                        if (accionesTitulo != null)
                                        {
                                            percepcionModel.AccionTitulo = src.Mappers.CFDIApi.Nomina12.AccionesOTitulosExtension.MapingCFDIToModel(accionesTitulo);
                                        }

                                        List<CFDI.src.Complementos.Nomina.HoraExtra> horaExtras = detalle.getHoraExtra();
                                        if (horaExtras != null)
                                        {
                                            List<Common.src.Model.Nomina._1_2.HorasExtraModel> horasExtramodels = new List<Common.src.Model.Nomina._1_2.HorasExtraModel>();
                                            foreach (CFDI.src.Complementos.Nomina.HoraExtra horaExtra in horaExtras)
                                            {
                                                horasExtramodels.Add(src.Mappers.CFDIApi.Nomina12.HoraExtraExtension.MapingCFDIToModel(horaExtra));
                                            }
                                            percepcionModel.HorasExtras = horasExtramodels;
                                        }

                                        percepcionModels.Add(percepcionModel);
                                    }
                                    percepcionesModel.Percepciones = percepcionModels;
                                }

                                // Retirement and severance blocks sit on the perceptions node and
                                // are copied onto the perceptions model only when present and only
                                // when that model is non-null.
                                CFDI.src.Complementos.Nomina.JubilacionPensionRetiro jubilacion = percepciones.getJubilacionPensionRetiro();
                                if (jubilacion!=null)
                                {
                                    percepcionesModel.JubilacionPensionRetiro = src.Mappers.CFDIApi.Nomina12.JubilacionPensionRetiroExtension.MapingCFDIToModel(jubilacion);
                                }

                                CFDI.src.Complementos.Nomina.SeparacionIndemimnizacion separacion = percepciones.getSeparacionIndemnizacion();
                                if (separacion!=null)
                                {
                                    percepcionesModel.SeparacionIndemnizacion = src.Mappers.CFDIApi.Nomina12.SeparacionIndemimnizacionExtension.MapingCFDIToModel(separacion);
                                }
                            }
                            // Assigned even when the perceptions mapper returned null, so
                            // Percepciones can be null with a perceptions node in the source.
                            nominaModel.Percepciones = percepcionesModel;
                        }

                        CFDI.src.Complementos.Nomina.Deducciones deducciones = nominaComprobante[0].getDeducciones();
                        if (deducciones!=null)
                        {
                            Common.src.Model.Nomina._1_2.DeduccionesModel deduccionesModel = src.Mappers.CFDIApi.Nomina12.DeduccionesExtension.MapingCFDIToModel(deducciones);

                            if (deduccionesModel!=null)
                            {
                                List<CFDI.src.Complementos.Nomina.DetalleNomina> detalleNominas = deducciones.getDeduccions();
                                if (detalleNominas!=null)
                                {
                                    List<Common.src.Model.Nomina._1_2.DeduccionModel> deduccionModels = new List<Common.src.Model.Nomina._1_2.DeduccionModel>();
                                    foreach (CFDI.src.Complementos.Nomina.DetalleNomina detalle in detalleNominas)
                                    {
                                        deduccionModels.Add(src.Mappers.CFDIApi.Nomina12.DeduccionExtension.MapingCFDIToModel(detalle));
                                    }
                                    // The 1.2 deductions model keeps its list in DeduccionModel,
                                    // while the 1.1 model uses Deducciones.
                                    deduccionesModel.DeduccionModel = deduccionModels;
                                }
                            }
                            nominaModel.Deducciones = deduccionesModel;
                        }

                        List<CFDI.src.Complementos.Nomina.DetalleNomina> otrosPagos = nominaComprobante[0].getOtrosPagos();
                        if (otrosPagos!=null)
                        {
                            List<Common.src.Model.Nomina._1_2.OtroPagoModel> otroPagoModels = new List<Common.src.Model.Nomina._1_2.OtroPagoModel>();
                            foreach (CFDI.src.Complementos.Nomina.DetalleNomina item in otrosPagos)
                            {
                                // Each other-payment entry may carry an employment subsidy and a
                                // balance-compensation block, and each one is mapped only when
                                // present. otroPagoModel is dereferenced for both, so this mapper
                                // has to return non-null.
                                Common.src.Model.Nomina._1_2.OtroPagoModel otroPagoModel = src.Mappers.CFDIApi.Nomina12.OtroPagoExtension.MapingCFDIToModel(item);

                                CFDI.src.Complementos.Nomina.SubsidioEmpleo subsidioEmpleo = item.getSubsidioEmpleado();

                                if (subsidioEmpleo!=null)
                                {
                                    otroPagoModel.SubsidioAlEmpleo = src.Mappers.CFDIApi.Nomina12.SubsidioEmpleoExtension.MapingCFDIToModel(subsidioEmpleo);
                                }
                                CFDI.src.Complementos.Nomina.CompensacionSaldo compensacionSaldo = item.getCompensacionSaldosAFavor();
                                if (compensacionSaldo != null)
                                {
                                    otroPagoModel.CompensacionSaldosFavor = src.Mappers.CFDIApi.Nomina12.CompensacionSaldosFavorExtension.MapingCFDIToModel(compensacionSaldo);
                                }
                                otroPagoModels.Add(otroPagoModel);
                            }
                            nominaModel.OtrosPagos = otroPagoModels;
                        }

                        List<CFDI.src.Complementos.Nomina.Incapacidad> incapacidades = nominaComprobante[0].getIncapacidades();
                        if (incapacidades!=null)
                        {
                            List<Common.src.Model.Nomina._1_2.IncapacidadModel> incapacidadModels = new List<Common.src.Model.Nomina._1_2.IncapacidadModel>();
                            foreach (CFDI.src.Complementos.Nomina.Incapacidad item in incapacidades)
                            {
                                // Incapacity items have no nested lists, so each one maps in a
                                // single call and keeps source order.
                                Common.src.Model.Nomina._1_2.IncapacidadModel incapacidadModel = src.Mappers.CFDIApi.Nomina12.IncapacidadExtension.MapingCFDIToModel(item);

                                incapacidadModels.Add(incapacidadModel);
                            }
                            nominaModel.Incapacidades = incapacidadModels;
                        }

                    }
                }
            }
            // When no 1.2 payroll was found, this is the new empty model built at the start of the
            // method.
            return nominaModel;
        }
    }
}
