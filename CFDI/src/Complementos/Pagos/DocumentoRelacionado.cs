/*
 * Holds the data of one related document within a payment: its identifier, fiscal folio, monetary
 * data, payment detail, installment number, equivalence value, tax-object code and paid amount
 * detail, plus three lists of tax entries. The constructor takes only the identifier and payment
 * detail, and the setters fill the rest. Equality compares a chosen subset of these fields, and
 * the hash uses only the installment number.
 */
using System;
using System.Collections.Generic;

namespace CFDI.src.Complementos.Pagos
{
    public class DocumentoRelacionado
    {
        private String IDDocumento;
        private FolioFiscal folioFiscal;
        private Monetario monetario;
        private DetallePago metodoPago;
        private String numeroParcialidad;
        private double EquivalenciaDR;
        private String ObjetoImpDR;
        private ImporteImpuestos detalleMontoPagado;
        private ImpuestosDR ImpuestosDR;
        private List<ImpuestosDR> ListaImpuestosDR;
        private List<ImpuestosDR> ListaRetencionDR;
        private List<ImpuestosDR> ListaTrasladoDR;
        public string idPago { get; set; } 
        public string uuid { get; set; }
        /// <summary>
        /// Creates all three lists here, so the add and list getters work without any setup, while
        /// the other fields stay null or zero until their setters are called.
        /// </summary>
        public DocumentoRelacionado(string IDDocumento, DetallePago metodoPago)
        {
            this.IDDocumento = IDDocumento;
            this.metodoPago = metodoPago;
            ListaImpuestosDR = new List<ImpuestosDR>();
            ListaTrasladoDR = new List<ImpuestosDR>();
            ListaRetencionDR = new List<ImpuestosDR>();
        }
        public void setIDDocumento(String IDDocumento) => this.IDDocumento = IDDocumento;

        /// <summary>
        /// Trimming happens on read, not on write, so the stored value keeps its spaces, and a null
        /// identifier throws here.
        /// </summary>
        public String getIDDocumento()=> this.IDDocumento.Trim();

        public void setFolioFiscal(FolioFiscal folioFiscal) => this.folioFiscal = folioFiscal;
    
        public FolioFiscal getFolioFiscal() => this.folioFiscal;
    
        public void setMoneterio(Monetario monetario) => this.monetario = monetario;

        public Monetario getMonetario() => this.monetario;

        public void setNumeroParcialidad(String numeroParcialidad) => this.numeroParcialidad = numeroParcialidad;
        
        public String getNumeroParcialidad() => this.numeroParcialidad;

        public void setEquivalenciaDR(double equivalenciaDR) => EquivalenciaDR = equivalenciaDR;
        
        public double getEquivalenciaDR() => EquivalenciaDR;

        public void setObjetoImpDR(String objetoImpDR) => ObjetoImpDR = objetoImpDR;
    
        public String getObjetoImpDR() => ObjetoImpDR;
    
        public void setMetodoPagado(DetallePago metodoPago) => this.metodoPago = metodoPago;

        public DetallePago getMetodoPago() => metodoPago;
        
        public void setDetalleMontoPagado(ImporteImpuestos detalleMontoPagado) => this.detalleMontoPagado = detalleMontoPagado;

        public ImporteImpuestos getDetalleMontoPagado() => detalleMontoPagado;

        /// <summary>
        /// Returns the stored list itself, so a caller that adds to it changes this object.
        /// </summary>
        public List<ImpuestosDR> getTrasladosDR() => ListaTrasladoDR;
        public List<ImpuestosDR> getRetencionesDR() => ListaRetencionDR;

        /// <summary>
        /// This single entry is kept apart from the three lists, and setting it does not add it to
        /// any of them.
        /// </summary>
        public void setImpuestosDR(ImpuestosDR impuestosDR) => this.ImpuestosDR = impuestosDR;

        public ImpuestosDR getImpuestosDR() => this.ImpuestosDR;

        public List<ImpuestosDR> getImporteImpuesto() => ListaImpuestosDR;

        public void addImpuestosDR(ImpuestosDR impuesto) => ListaImpuestosDR.Add(impuesto);
        public void addTrasladoDR(ImpuestosDR impuesto) => ListaTrasladoDR.Add(impuesto);
        public void addRetencionDR(ImpuestosDR impuesto) => ListaRetencionDR.Add(impuesto);

        /// <summary>
        /// The exact type check makes instances of subclasses unequal. The identifier, equivalence,
        /// tax-object code and all the tax lists are left out of the comparison, and both payment
        /// details must be non-null or this throws.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || this.GetType() != obj.GetType())
            {
                return false;
            }
            else
            {
                DocumentoRelacionado document = obj as DocumentoRelacionado;
                if ((document != null) 
                    &&(this.folioFiscal == document.folioFiscal)
                    && (this.monetario == document.monetario)
                    && (this.metodoPago.getFormaPago() == document.metodoPago.getFormaPago())
                    && (this.numeroParcialidad == document.numeroParcialidad)
                    && (this.detalleMontoPagado == document.detalleMontoPagado))
                {
                    return true;
                }
                else
                    return base.Equals(obj);
            }
        }

        /// <summary>
        /// Two objects that are equal by fields share the same installment number, so hashing only
        /// that field stays consistent with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return this.numeroParcialidad == null ? 0 : this.numeroParcialidad.GetHashCode();
        }
    }
}
