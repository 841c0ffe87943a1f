/*
 * Models a fiscal receipt: issuer, receiver, line concepts, related receipts, tax amounts, payment
 * and nomina data, and optional complements such as airline, carta porte, foreign trade, private
 * schools, partial construction services and fiscal legends. Most members are plain get/set pairs;
 * the calcular* methods derive subtotal, discounts, transferred and withheld taxes and the grand
 * total. The version string picks the source of each figure: for "3.3" or "4.0" values are summed
 * across listConceptos, and for any other value, including an unset null, they come from the
 * document-level ImporteImpuesto or Divisa. Each sum is passed through
 * CFDIUtils.convertDoubleGlobalizationUSD before it is returned.
 */
using CFDI.src.Complementos.Aerolineas;
using CFDI.src.Complementos.Carta_Porte;
using CFDI.src.Complementos.Comercio_Exterior;
using CFDI.src.Complementos.InstitucionesEducativasPrivadas;
using CFDI.src.Complementos.LeyendasFiscales;
using CFDI.src.Complementos.Nomina;
using CFDI.src.Complementos.Pagos_;
using CFDI.src.Complementos.Servicio_Parciales_Construccion;
using CFDI.src.Complementos.TimbreFiscal;
using CFDI.src.Utils;
using Common.src.Utilerias;
using System;
using System.Collections.Generic;

namespace CFDI.src
{
    /// <summary>
    /// Mutable container for one receipt. Totals are computed on demand from the current concepts
    /// and tax objects, not cached, so any change to the concept list or version is reflected on
    /// the next calcular* call.
    /// </summary>
    public class Comprobante
    {
        private DateTime fecha;
        private string tipoComprobante;
        private Ubicacion lugarExpedicion;
        private string lugarExpedido;
        private string Exportatcion;
        private DetallePago detallesPago;
        private EmpresaFiscal emisor;
        private EmpresaFiscal receptor;
        private FolioFiscal folioFiscal;
        private string folioFiscalOriginal;
        private string serieFolioFiscalOriginal;
        private DateTime? fechaFolioFiscalOriginal;
        private double montoFolioFiscalOriginal;
        /// <summary>
        /// Line items of the receipt. The constructor creates this list, addConcepto appends to it,
        /// and under versions "3.3"/"4.0" every tax and discount total is summed from it.
        /// </summary>
        private List<Concepto> listConceptos;
        /// <summary>
        /// Related receipts added one at a time through addCFDIRelacionados; kept apart from the
        /// single cfdiRelacionados object below, and consulted only when that object is null.
        /// </summary>
        private List<CFDIRelacionados> listaCFDIRelacionados;
        /// <summary>
        /// Selects the calculation path. Only the exact strings "3.3" and "4.0" take the
        /// per-concept branch; every other value, including null before setversion is called, falls
        /// to the document-level branch.
        /// </summary>
        private string version;
        private Direccion direccionExpedido;
        private string certificado;
        private string numeroCertificado;
        private string tipoCambio;
        private string sello;
        private string motivoDescuento;
        private TimbreFiscal timbreFiscal;
        private InformacionGlobal informacionGlobal;
        private LeyendasFiscales leyendasFiscales;
        private ComercioExteriorCFDI comercioExterior;
        private Aerolinea aerolinea;
        private CartaPorteCFDI CartaPorte;
        private InstitucionesEducativasPrivadas InstitucionesEducativasPrivadas;
        private ServicioParcialesConstruccion servicioParcialesConstruccion;
        /// <summary>
        /// Source of the document-level discount; calcularTotal skips it when null, while
        /// calcularDescuentos reads it on non-"3.3"/"4.0" versions.
        /// </summary>
        private Divisa divisa;
        private string confirmacion;
        private string moneda;
        private CFDIRelacionados cfdiRelacionados;
        /// <summary>
        /// Document-level tax breakdown, read by the non-"3.3"/"4.0" branches and by
        /// calcularImpuestosRetenidos and calcularImportesImpuestosTrasladados, which dereference
        /// it directly and so need it set first.
        /// </summary>
        private ImporteImpuesto impuesto;
        /// <summary>
        /// Stored and returned only; none of the calcular* methods in this class read it.
        /// </summary>
        private ImporteImpuesto impuestoLocal;
        private NominaComprobante nominaV11;
        private NominaComprobante nominaV12;
        private List<NominaComprobante> listaNominaV12;
        private CFDIMeta generales;
        private Pagos pagos;

        /// <summary>
        /// Status, movement, reason, relation UUID, cancelability and cancellation-status values
        /// are plain auto-properties with no validation or link to the calculations.
        /// </summary>
        public string Status { get; set; }
        public string Movimiento { get; set; }

        public string Motivo { get; set; }

        public string UUIDRelacion { get; set; }

        public string Cancelable { get; set; }
        public string EstatusCancelacion { get; set; }

        /// <summary>
        /// Evaluated once per instance at construction, through a string round trip of
        /// FechaCancelacionUtil's value for an unset date.
        /// </summary>
        public DateTime FechaCancelacion { get; set; } = DateTime.Parse(FechaCancelacionUtil.verifcarFechaCancelacion(DateTime.MinValue).ToString());
        public string PacCertificador { get; set; }
        public string PathFull { get; set; }

        public string ProcedenciaListado { get; set; }

        // Valor por defecto de la version de emisión de comprobantes 

        public static String DEFAULT_VERSION = "3.2";

        /// <summary>
        /// Creates the three lists so addConcepto, addCFDIRelacionados and the loops over
        /// listConceptos work on a new instance. The version field is left null here;
        /// DEFAULT_VERSION is not assigned to it, so until setversion is called every calculation
        /// uses the document-level branch.
        /// </summary>
        public Comprobante()
        {
            listConceptos = new List<Concepto>();
            listaNominaV12 = new List<NominaComprobante>();
            listaCFDIRelacionados = new List<CFDIRelacionados>();
        }

        /// <summary>
        /// Grand total = subtotal + transferred taxes - withheld taxes - Divisa discount, with the
        /// discount treated as 0 when no Divisa is set.
        /// </summary>
        public double calcularTotal()
        {
            double descuento = 0.0;
            if (this.divisa != null)
            {
                descuento = getDivisa().getDescuento();
            }

            // Worked example: subtotal 100.00, transferred 16.00, withheld 10.00 and discount 5.00
            // give 100 + 16 - 10 - 5 = 101.00 before conversion. Transferred and withheld amounts
            // follow the version branch of their own methods, but the discount here always comes
            // from Divisa, not from calcularDescuentos.
            double total = calcularSubtotal() + calcularTotalTrasladados() - calcularTotalRetenidos() - descuento;
            total = CFDIUtils.convertDoubleGlobalizationUSD(total);

            return total;
        }

        /// <summary>
        /// Sums calcularImporte of each concept regardless of version; an empty list yields 0.
        /// </summary>
        public double calcularSubtotal()
        {
            double suma = 0.0;
            foreach (Concepto concepto in listConceptos)
            {
                suma += concepto.calcularImporte();
            }
            suma = CFDIUtils.convertDoubleGlobalizationUSD(suma);

            return suma;
        }

        /// <summary>
        /// Discounts for versions "3.3"/"4.0" are the sum of each concept's getDescuento; for other
        /// versions the whole figure comes from getDivisa().getDescuento(), so a Divisa must be set
        /// beforehand.
        /// </summary>
        public double calcularDescuentos()
        {
            double descuentos = 0.0;
            if (this.version == "3.3" || this.version == "4.0")
            {
                foreach (Concepto concepto in this.listConceptos)
                {
                    descuentos += concepto.getDescuento();
                }
            }
            else
            {
                // Reached for any version other than "3.3"/"4.0", including null, and calls into
                // divisa directly.
                descuentos = this.getDivisa().getDescuento();
            }

            descuentos = CFDIUtils.convertDoubleGlobalizationUSD(descuentos);

            return descuentos;
        }

        /// <summary>
        /// Withheld tax total; per-concept sum for "3.3"/"4.0", otherwise delegated to
        /// calcularImpuestosRetenidos over the document-level ImporteImpuesto.
        /// </summary>
        public double calcularTotalRetenidos()
        {
            double suma = 0.0;
            if (this.version == "3.3" || this.version == "4.0")
            {
                foreach (Concepto concepto in this.listConceptos)
                {
                    suma += concepto.calcularImporteRetenido();
                }
            }
            else
            {
                // The value returned here is converted again below, so for old versions
                // convertDoubleGlobalizationUSD is applied twice.
                suma = this.calcularImpuestosRetenidos();
            }

            suma = CFDIUtils.convertDoubleGlobalizationUSD(suma);

            return suma;

        }

        /// <summary>
        /// Sums the importe of every withheld Impuesto in the document-level ImporteImpuesto.
        /// getImporteImpuesto() itself must be non-null, while a null retenidos list is tolerated
        /// and yields 0.
        /// </summary>
        public double calcularImpuestosRetenidos()
        {
            double suma = 0.0;
            if (this.getImporteImpuesto().getRetenidos() != null)
            {
                foreach (Impuesto impuestoR in this.getImporteImpuesto().getRetenidos())
                {
                    suma += impuestoR.getImporte();
                }
                // Applied only when a retenidos list exists; with a null list the 0.0 is returned
                // unconverted.
                suma = CFDIUtils.convertDoubleGlobalizationUSD(suma);
            }
            return suma;
        }

        /// <summary>
        /// Withheld IVA: per-concept calcularImpuestoRetenidoIVA for "3.3"/"4.0", otherwise
        /// ImporteImpuesto.calcularTotalRetenidoIVA, which requires the tax object to be set.
        /// </summary>
        public double calcularTotalRetenidosIVA()
        {
            double suma = 0.0;
            if (this.version == "3.3" || this.version == "4.0")
            {
                foreach (Concepto concepto in this.listConceptos)
                {
                    suma += concepto.calcularImpuestoRetenidoIVA();
                }
            }
            else
            {
                suma = this.getImporteImpuesto().calcularTotalRetenidoIVA();
            }

            suma = CFDIUtils.convertDoubleGlobalizationUSD(suma);

            return suma;

        }

        /// <summary>
        /// True only when calcularTotalRetenidosIVA is strictly positive; a zero sum, or a negative
        /// one, gives false.
        /// </summary>
        public bool isImpuestosRetenidosIVA()
        {
            bool retiene = false;
            if (this.calcularTotalRetenidosIVA() > 0)
            {
                retiene = true;
            }
            return retiene;
        }

        /// <summary>
        /// Withheld IEPS, built the same way as the IVA variant: concept sum for the newer
        /// versions, document-level ImporteImpuesto otherwise.
        /// </summary>
        public double calcularTotalRetenidosIEPS()
        {
            double suma = 0.0;
            if (this.version == "3.3" || this.version == "4.0")
            {
                foreach (Concepto concepto in this.listConceptos)
                {
                    suma += concepto.calcularImpuestoRetenidoIEPS();
                }
            }
            else
            {
                suma = this.getImporteImpuesto().calcularTotalRetenidoIEPS();
            }

            suma = CFDIUtils.convertDoubleGlobalizationUSD(suma);

            return suma;

        }

        /// <summary>
        /// Withheld ISR, following the same two-branch pattern as the other withheld-tax totals.
        /// </summary>
        public double calcularTotalRetenidosISR()
        {
            double suma = 0.0;
            if (this.version == "3.3" || this.version == "4.0")
            {
                foreach (Concepto concepto in this.listConceptos)
                {
                    suma += concepto.calcularImpuestoRetenidoISR();
                }

            }
            else
            {
                suma = this.getImporteImpuesto().calcularTotalRetenidoISR();
            }

            suma = CFDIUtils.convertDoubleGlobalizationUSD(suma);

            return suma;
        }

        /// <summary>
        /// Transferred IVA; the newer versions sum calcularImpuestoTrasladadoIVA per concept, older
        /// ones read ImporteImpuesto.calcularTotalTrasladadoIVA.
        /// </summary>
        public double calcularTotalTrasladadoIVA()
        {
            double suma = 0.0;
            if (this.version == "3.3" || this.version == "4.0")
            {
                foreach (Concepto concepto in this.listConceptos)
                {
                    suma += concepto.calcularImpuestoTrasladadoIVA();
                }

            }
            else
            {
                suma = this.getImporteImpuesto().calcularTotalTrasladadoIVA();
            }

            suma = CFDIUtils.convertDoubleGlobalizationUSD(suma);

            return suma;
        }

        /// <summary>
        /// Exempt-IVA transferred amount, available only for "3.3"/"4.0"; every other version
        /// returns 0.
        /// </summary>
        public double calcularTotalTrasladadoIVAExento()
        {
            double suma = 0.0;
            if (this.version == "3.3" || this.version == "4.0")
            {
                foreach (Concepto concepto in this.listConceptos)
                {
                    suma += concepto.calcularImpuestoTrasladadoIVAExento();
                }

            }
            else
            {
                // Older versions have no per-rate breakdown here, so the result is fixed at 0
                // without touching ImporteImpuesto.
                suma = 0;
            }

            suma = CFDIUtils.convertDoubleGlobalizationUSD(suma);

            return suma;
        }

        /// <summary>
        /// Zero-rate IVA amount from the concepts; like the exempt variant it is 0 for any version
        /// other than "3.3"/"4.0".
        /// </summary>
        public double calcularTotalTrasladadoIVACero()
        {
            double suma = 0.0;
            if (this.version == "3.3" || this.version == "4.0")
            {
                foreach (Concepto concepto in this.listConceptos)
                {
                    suma += concepto.calcularImpuestoTrasladadoIVACero();
                }

            }
            else
            {
                suma = 0;
            }

            suma = CFDIUtils.convertDoubleGlobalizationUSD(suma);

            return suma;
        }

        /// <summary>
        /// IVA amount at the rate handled by calcularImpuestoTrasladadoIVAOcho in each concept; 0
        /// outside "3.3"/"4.0".
        /// </summary>
        public double calcularTotalTrasladadoIVAOcho()
        {
            double suma = 0.0;
            if (this.version == "3.3" || this.version == "4.0")
            {
                foreach (Concepto concepto in this.listConceptos)
                {
                    suma += concepto.calcularImpuestoTrasladadoIVAOcho();
                }

            }
            else
            {
                suma = 0;
            }

            suma = CFDIUtils.convertDoubleGlobalizationUSD(suma);

            return suma;
        }

        /// <summary>
        /// IVA amount from calcularImpuestoTrasladadoIVADieciseis per concept; 0 outside
        /// "3.3"/"4.0".
        /// </summary>
        public double calcularTotalTrasladadoIVADiciseis()
        {
            double suma = 0.0;
            if (this.version == "3.3" || this.version == "4.0")
            {
                foreach (Concepto concepto in this.listConceptos)
                {
                    suma += concepto.calcularImpuestoTrasladadoIVADieciseis();
                }

            }
            else
            {
                suma = 0;
            }

            suma = CFDIUtils.convertDoubleGlobalizationUSD(suma);

            return suma;
        }

        /// <summary>
        /// Transferred IEPS; concept sum for the newer versions, otherwise
        /// ImporteImpuesto.calcularTotalTrasladadoIEPS.
        /// </summary>
        public double calcularTotalTrasladadoIEPS()
        {
            double suma = 0.0;
            if (this.version == "3.3" || this.version == "4.0")
            {
                foreach (Concepto concepto in this.listConceptos)
                {
                    suma += concepto.calcularImpuestoTrasladadoIEPS();
                }

            }
            else
            {
                suma = this.getImporteImpuesto().calcularTotalTrasladadoIEPS();
            }

            suma = CFDIUtils.convertDoubleGlobalizationUSD(suma);

            return suma;
        }

        /// <summary>
        /// All transferred taxes, used by calcularTotal. For "3.3"/"4.0" it sums each concept's
        /// calcularImporteTrasladado; otherwise it uses calcularImportesImpuestosTrasladados.
        /// </summary>
        public double calcularTotalTrasladados()
        {
            double total = 0;
            if (this.version == "3.3" || this.version == "4.0")
            {
                // Null list guard; only this branch checks listConceptos, the other concept loops
                // assume the constructor's list is still present.
                if (this.listConceptos != null)
                {
                    foreach (Concepto concepto in this.listConceptos)
                    {
                        total += concepto.calcularImporteTrasladado();
                    }
                }
            }
            else
            {
                // As with the withheld path, the delegated value is already converted and is
                // converted once more below.
                total = this.calcularImportesImpuestosTrasladados();
            }

            total = CFDIUtils.convertDoubleGlobalizationUSD(total);

            return total;
        }

        /// <summary>
        /// Sums the importe of each transferred Impuesto from the document-level ImporteImpuesto.
        /// Unlike calcularImpuestosRetenidos there is no null check on the list, so both the tax
        /// object and its trasladados list must be present.
        /// </summary>
        public double calcularImportesImpuestosTrasladados()
        {
            double total = 0;
            foreach (Impuesto impuesto in this.getImporteImpuesto().getTrasladados())
            {
                total += impuesto.getImporte();
            }

            total = CFDIUtils.convertDoubleGlobalizationUSD(total);

            return total;
        }

        //Concatenar Descripcion
        public string concatDescripcionConcepto()
        {
            // Builds one string by prefixing each description with " -". Example: descriptions
            // "Servicio" and "Renta" give " -Servicio -Renta"; an empty list gives "".
            string datosDescripcion = "";
            foreach (Concepto concepto in this.listConceptos)
            {
                datosDescripcion = datosDescripcion + " -" + concepto.getDescripcion();
            }
            return datosDescripcion;
        }

        /// <summary>
        /// True when either form of relation is present: the single cfdiRelacionados object, or at
        /// least one entry in listaCFDIRelacionados.
        /// </summary>
        public bool isCFDIRelaccionados()
        {
            bool isCFDIRelaciados = false;
            if (this.getRelacionados() != null || this.listaCFDIRelacionados.Count > 0)
            {
                isCFDIRelaciados = true;
            }

            return isCFDIRelaciados;
        }

        /// <summary>
        /// Counts related receipts with the single object taking precedence. Example: with
        /// cfdiRelacionados set and three list entries, the result is that object's
        /// countCFDIRelacionado, and the three list entries are ignored; the list count is used
        /// only when the single object is null.
        /// </summary>
        public int countTotalCFDIRelacionadosAsociados()
        {
            int cfdiRelacionado = 0;
            if (this.getRelacionados() != null)
            {
                cfdiRelacionado = this.getRelacionados().countCFDIRelacionado();
            }
            else if (this.listaCFDIRelacionados.Count > 0)
            {
                cfdiRelacionado = this.listaCFDIRelacionados.Count;
            }

            return cfdiRelacionado;
        }


        /// <summary>
        /// True whenever a Pagos object has been set, even if it holds no payments.
        /// </summary>
        public bool isPagos()
        {
            bool isPagos = false;
            if (this.getPagos() != null)
            {
                isPagos = true;
            }

            return isPagos;
        }

        /// <summary>
        /// Number of payments from Pagos.countPago, or 0 when no Pagos object is set.
        /// </summary>
        public int countPagosAsociados()
        {
            int numberPagos = 0;
            if (this.getPagos() != null)
            {
                numberPagos = this.getPagos().countPago();
            }

            return numberPagos;
        }


        /// <summary>
        /// Total related documents across payments as reported by
        /// Pagos.countDocumentosRelacionados; 0 without Pagos.
        /// </summary>
        public int countPagosDocumentosRelacionadosAsociados()
        {
            int numberDoctosRelacionados = 0;
            if (this.getPagos() != null)
            {
                numberDoctosRelacionados = this.getPagos().countDocumentosRelacionados();
            }

            return numberDoctosRelacionados;
        }

        /// <summary>
        /// Appends one concept; a null argument throws ArgumentNullException and leaves the list
        /// unchanged. Duplicates are not detected, so adding the same concept twice counts it twice
        /// in every total.
        /// </summary>
        public void addConcepto(Concepto concepto)
        {
            if (concepto == null)
            {
                throw new ArgumentNullException("Se debé agregar al menos un Concepto...");
            }

            this.listConceptos.Add(concepto);
        }

        /// <summary>
        /// Appends one related receipt to the list form; null is rejected with
        /// ArgumentNullException before the list is touched.
        /// </summary>
        public void addCFDIRelacionados(CFDIRelacionados cfdiRelacionado)
        {
            if (cfdiRelacionado == null)
            {
                throw new ArgumentNullException("Se debé agregar al menos un Concepto...");
            }

            this.listaCFDIRelacionados.Add(cfdiRelacionado);
        }

        /// <summary>
        /// Returns the internal list itself, so additions or removals by the caller change the
        /// totals computed afterwards.
        /// </summary>
        public List<Concepto> getConceptos()
        {
            return this.listConceptos;
        }

        /// <summary>
        /// Also returns the internal list, so caller edits change isCFDIRelaccionados and
        /// countTotalCFDIRelacionadosAsociados.
        /// </summary>
        public List<CFDIRelacionados> getListaCFDIRelacionados()
        {
            return this.listaCFDIRelacionados;
        }

        public void setCFDIRelacionados(CFDIRelacionados cfdiRelacionados)
        {
            this.cfdiRelacionados = cfdiRelacionados;
        }

        /// <summary>
        /// The single related-receipt object, which takes precedence over the list when counting.
        /// </summary>
        public CFDIRelacionados getRelacionados()
        {
            return this.cfdiRelacionados;
        }

        public void setFecha(DateTime fecha)
        {
            this.fecha = fecha;
        }

        public DateTime getFecha()
        {
            return this.fecha;
        }

        public void setLugarExpediccion(Ubicacion lugarExpedicion)
        {
            this.lugarExpedicion = lugarExpedicion;
        }

        public Ubicacion getLugarExpediccion()
        {
            return this.lugarExpedicion;
        }

        /// <summary>
        /// Several setters, this one included, pass the value through CFDIUtils.isRequered before
        /// storing it; others, such as setTipoCambio and setMotivoDescuento, store whatever they
        /// receive.
        /// </summary>
        public void setLugarExpedido(string lugarExpedido)
        {
            CFDIUtils.isRequered(lugarExpedido);
            this.lugarExpedido = lugarExpedido;
        }

        public string getLugarExpedido()
        {
            return this.lugarExpedido;
        }

        public void setExportatcion(string exportatcion)
        {
            CFDIUtils.isRequered(exportatcion);
            this.Exportatcion = exportatcion;
        }

        public string getExportatcion()
        {
            return this.Exportatcion;
        }

        public void setDetallePago(DetallePago detallePago)
        {
            this.detallesPago = detallePago;
        }

        public DetallePago getDetallePago()
        {
            return this.detallesPago;
        }

        public void setEmisor(EmpresaFiscal emisor)
        {
            this.emisor = emisor;
        }

        public EmpresaFiscal getEmisor()
        {
            return this.emisor;
        }

        public void setReceptor(EmpresaFiscal receptor)
        {
            this.receptor = receptor;
        }

        public EmpresaFiscal getReceptor()
        {
            return this.receptor;
        }

        public void setFolioFiscal(FolioFiscal folioFiscal)
        {
            this.folioFiscal = folioFiscal;
        }

        public FolioFiscal getFolioFiscal()
        {
            return this.folioFiscal;
        }

        public void setFolioFiscalOriginal(string folioFiscalOriginal)
        {
            this.folioFiscalOriginal = folioFiscalOriginal;
        }

        public string getFolioFiscalOriginal()
        {
            return this.folioFiscalOriginal;
        }

        public void setSerieFolioFiscalOriginal(string serieFolioFiscalOriginal)
        {
            this.serieFolioFiscalOriginal = serieFolioFiscalOriginal;
        }

        public string getSerieFolioFiscalOriginal()
        {
            return this.serieFolioFiscalOriginal;
        }

        public void setFechaFolioFiscalOriginal(DateTime? fechaFolioFiscalOriginal)
        {
            this.fechaFolioFiscalOriginal = fechaFolioFiscalOriginal;
        }

        public DateTime? getFechaFolioFiscalOriginal()
        {
            return this.fechaFolioFiscalOriginal;
        }

        public void setMontFolioFiscalOriginal(double montoFolioFiscalOriginal)
        {
            this.montoFolioFiscalOriginal = montoFolioFiscalOriginal;
        }

        public double getMontoFolioFiscalOriginal()
        {
            return this.montoFolioFiscalOriginal;
        }

        /// <summary>
        /// The value stored here switches every calcular* method between the per-concept and
        /// document-level branches, so it should be set before totals are computed.
        /// </summary>
        public void setversion(string version)
        {
            CFDIUtils.isRequered(version);
            this.version = version;
        }

        public string getVersion()
        {
            return this.version;
        }

        public void setDireccionExpedido(Direccion direccionExpedido)
        {
            this.direccionExpedido = direccionExpedido;
        }

        public Direccion getDireccionExpedido()
        {
            return this.direccionExpedido;
        }

        public void setCertficado(string certificado)
        {
            CFDIUtils.isRequered(certificado);
            this.certificado = certificado;
        }

        public string getCertificado()
        {
            return this.certificado;
        }

        public void setNumeroCertificado(string numeroCertificado)
        {
            CFDIUtils.isRequered(numeroCertificado);
            this.numeroCertificado = numeroCertificado;
        }

        public string getNumeroCertificado()
        {
            return this.numeroCertificado;
        }

        /// <summary>
        /// Exchange rate kept as a string; it is not parsed or used in any calculation in this
        /// class.
        /// </summary>
        public void setTipoCambio(string tipoCambio)
        {
            this.tipoCambio = tipoCambio;
        }

        public string getTipoCambio()
        {
            return this.tipoCambio;
        }

        public void setSello(string sello)
        {
            CFDIUtils.isRequered(sello);
            this.sello = sello;
        }

        public String getSello()
        {
            return this.sello;
        }

        public void setMotivoDescuento(string motivoDescuento)
        {
            this.motivoDescuento = motivoDescuento;
        }

        public string getMotivoDescuento()
        {
            return this.motivoDescuento;
        }

        public void setTimbreFiscal(TimbreFiscal timbreFiscal)
        {
            this.timbreFiscal = timbreFiscal;
        }

        public TimbreFiscal getTimbreFiscal()
        {
            return timbreFiscal;
        }

        public void setDivisa(Divisa divisa)
        {
            this.divisa = divisa;
        }

        public Divisa getDivisa()
        {
            return this.divisa;
        }

        public void setTipoComprobante(string tipoComprobante)
        {
            CFDIUtils.isRequered(tipoComprobante);
            this.tipoComprobante = tipoComprobante;
        }

        public string getTipoComprobante()
        {
            return this.tipoComprobante;
        }
        /** 
         * Confirmación 
         */
        public string setConfiracion(string confirmacion)
        {
            // Unlike the other setters this one returns the value it was given, so it can be used
            // inline in an expression.
            this.confirmacion = confirmacion;
            return confirmacion;
        }

        public string getConfirmacion()
        {
            return this.confirmacion;
        }

        public void setMoneda(string moneda)
        {
            CFDIUtils.isRequered(moneda);
            this.moneda = moneda;
        }

        public string getMoneda()
        {
            return this.moneda;
        }

        /// <summary>
        /// Document-level tax object consumed by the pre-"3.3" calculation branches and by the two
        /// direct Impuesto-list sums.
        /// </summary>
        public void setImporteImpuesto(ImporteImpuesto impuesto)
        {
            this.impuesto = impuesto;
        }

        public ImporteImpuesto getImporteImpuesto()
        {

            return this.impuesto;
        }


        /// <summary>
        /// Local taxes kept separately from the main ImporteImpuesto; no total in this class
        /// includes them.
        /// </summary>
        public void setImporteImpuestoLocal(ImporteImpuesto impuestoLocal)
        {
            this.impuestoLocal = impuestoLocal;
        }

        public ImporteImpuesto getImporteImpuestoLocal()
        {
            return this.impuestoLocal;
        }

        /**
        * NOMINA
        */
        public void setNominaV11(NominaComprobante nomina)
        {
            // Stores a single nomina object for version 1.1, independent of the version 1.2 list
            // below.
            this.nominaV11 = nomina;
        }

        public NominaComprobante getNominaV11()
        {
            return this.nominaV11;
        }

        /**
          * NOMINA Versio 1.2
          */
        public void setListaNominaV12(List<NominaComprobante> listaNomina)
        {
            // Replaces the list the constructor created, so entries held in the previous list are
            // no longer reachable from this instance.
            this.listaNominaV12 = listaNomina;
        }

        public List<NominaComprobante> getListaNominaV12()
        {
            return this.listaNominaV12;
        }


        /**
        * METADATOS
        */
        public void setCFDIMeta(CFDIMeta generales)
        {
            this.generales = generales;
        }

        public CFDIMeta getCFDIMeta()
        {
            return this.generales;
        }

        /**
         * PAGOS
         */
        public void setPagos(Pagos pagos)
        {
            // Setting a Pagos object makes isPagos return true and enables the payment counts.
            this.pagos = pagos;
        }

        public Pagos getPagos()
        {
            return this.pagos;
        }


        /// <summary>
        /// The complement setters and getters below only hold references; none of them affect the
        /// calculated totals.
        /// </summary>
        public void setLeyendasFiscales(LeyendasFiscales leyendasFiscales)
        {
            this.leyendasFiscales = leyendasFiscales;
        }

        public LeyendasFiscales getLeyendasFiscales()
        {
            return this.leyendasFiscales;
        }


        /// COMPLEMENTO AEROLÍNEAS
        public void setAerolineas(Aerolinea aerolinea)
        {
            // Airline complement reference, stored and returned unchanged.
            this.aerolinea = aerolinea;
        }

        /// <summary>
        /// Carta porte complement; the backing field is named CartaPorte, distinct from this
        /// method's parameter.
        /// </summary>
        public void setCartaPorte(CartaPorteCFDI cartaPorte)
        {
            this.CartaPorte = cartaPorte;
        }

        /// <summary>
        /// The field shares its name with its type, so inside this class the bare name refers to
        /// the field.
        /// </summary>
        public void setInstitucionesEducativasPrivadas(InstitucionesEducativasPrivadas institucionesEducativasPrivadas)
        {
            this.InstitucionesEducativasPrivadas = institucionesEducativasPrivadas;
        }

        public Aerolinea getAerolinea()
        {
            return this.aerolinea;
        }

        public InstitucionesEducativasPrivadas getInstitucionesEducativasPrivadas()
        {
            return InstitucionesEducativasPrivadas;
        }

        public CartaPorteCFDI getCartaPorte()
        {
            return CartaPorte;
        }

        /// FIN COMPLEMENTO AEROLÍNEAS

        /// COMPLEMENTO COMERCIO EXTERIOR

        public void setComercioExterior(ComercioExteriorCFDI comercioExterior)
        {
            // Foreign trade complement reference, stored and returned unchanged.
            this.comercioExterior = comercioExterior;
        }

        public ComercioExteriorCFDI getComercioExterior()
        {
            return this.comercioExterior;
        }

        /// FIN COMPLEMENTO COMERCIO EXTERIOR

        ///COMPLEMENTO SERVICIES PARCIALES CONSTRUCCION

        public void setServicioParcialesContruccion(ServicioParcialesConstruccion parcialesConstruccion)
        {
            // Partial construction services complement; read back through
            // gettServicioParcialesContruccion.
            this.servicioParcialesConstruccion = parcialesConstruccion;
        }

        /// <summary>
        /// Getter spelled with a double t; callers must use this exact name.
        /// </summary>
        public ServicioParcialesConstruccion gettServicioParcialesContruccion()
        {
            return this.servicioParcialesConstruccion;
        }


        /**
            * INFORMACION GLOBAL
            */
        public void setInformacionGlobal(InformacionGlobal informacionGlobal)
        {
            // Global information block, stored and returned unchanged; no method in this class
            // reads it.
            this.informacionGlobal = informacionGlobal;
        }

        public InformacionGlobal getInformacionGlobal()
        {
            return this.informacionGlobal;
        }

    }
}
