/*
 * Collects the data of one payment: amount, currency and exchange rate, operation number, ordering
 * and beneficiary account details, and the payment chain, certificate and seal strings. It also
 * keeps lists of related documents, tax amounts and ImpuestosP entries, which the constructor
 * creates, the add methods append to, and the getters hand back as live lists. String fields are
 * stored raw and passed through cleanInput when read. Equals matches scalar fields by value and
 * the linked DetallePago and account objects by reference, while uuid, idPagos and the three lists
 * take no part in equality or hashing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CFDI.src.Complementos.Pagos;
using CFDI.src.Utils;

namespace CFDI.src.Complementos.Pago_
{
    public class Pago
    {
        public string uuid { get; set; }
        public string idPagos { get; set; }
        private DetallePago detallePago;
        private string moneda;
        private double tipoCambio;
        private double monto;
        private string numeroOperacion;
        private DetalleCuentaOperadora ordenante;
        private DetalleCuentaOperadora beneficiario;
        private string tipoCadenaPago;
        private string certificadoPago;
        private string cadenaPago;
        private string selloPago;
        private List<DocumentoRelacionado> documentosRelacionados;
        private List<ImporteImpuesto> importeImpuestos;
        private List<ImpuestosP> ImpuestosP;

        /// <summary>
        /// All three lists are created here and the class never reassigns them, so adding to them
        /// never meets a null list.
        /// </summary>
        public Pago()
        {
            this.documentosRelacionados = new List<DocumentoRelacionado>();
            this.importeImpuestos = new List<ImporteImpuesto>();
            this.ImpuestosP = new List<ImpuestosP>();
        }

        public void addDocumentosRelacionados(DocumentoRelacionado documentoRelacionado)
        {
            if (this.documentosRelacionados == null)
            {
                throw new System.Exception("Se debé agregar al menos un documento relacionado...");
            }
            this.documentosRelacionados.Add(documentoRelacionado);
        }

        public void addImporteImpuesto(ImporteImpuesto importeImpuesto)
        {
            if (importeImpuesto == null)
            {
                throw new System.Exception("Se debé agregar al menos un impuesto");
            }
            this.importeImpuestos.Add(importeImpuesto);
        }

        public void addImpuestoP(ImpuestosP impuesto){
            this.ImpuestosP.Add(impuesto);
        }

        /// <summary>
        /// Counts through the getter and returns 0 when the list is null. With the constructor's
        /// list, the result is the number of added documents, duplicates included.
        /// </summary>
        public int countDocumentosRelacionados()
        {
            int result = 0;
            if(this.getDocumentosRelacionados() != null)
            {
                result = this.getDocumentosRelacionados().Count();
            }
            return result;
        }

        public void setDetallePago(DetallePago detallePago)
        {
            this.detallePago = detallePago;
        }

        public DetallePago getDetallePago()
        {
            return this.detallePago;
        }

        public void setMoneda(string moneda)
        {
            this.moneda = moneda;
        }

        /// <summary>
        /// cleanInput runs on every read, while Equals and GetHashCode work on the raw stored
        /// value.
        /// </summary>
        public string getMoneda() => moneda.cleanInput();

        public void setMonto(double monto)
        {
            // isMayorACero runs before the assignment, so if it throws, the old amount is kept;
            // setTipoCambio works the same way.
            monto.isMayorACero();
            this.monto = monto;
        }

        public double getMonto()
        {
            return monto;
        }

        public void setNumeroOperacion(string numeroOperacion)
        {
            this.numeroOperacion = numeroOperacion;
        }

        public string getNumeroOperacion() => numeroOperacion.cleanInput();

        public void setOrdenante(DetalleCuentaOperadora ordenante)
        {
            this.ordenante = ordenante;
        }

        public DetalleCuentaOperadora getOrdenante()
        {
            return ordenante;
        }

        public void setBeneficiario(DetalleCuentaOperadora beneficiario)
        {
            this.beneficiario = beneficiario;
        }

        public DetalleCuentaOperadora getBeneficiario()
        {
            return beneficiario;
        }

        /// <summary>
        /// Writes the same field as setOrdenante, so the two setter pairs are interchangeable and
        /// the last call wins.
        /// </summary>
        public void setCuentaOrdenante(DetalleCuentaOperadora ordenante)
        {
            this.ordenante = ordenante;
        }

        public DetalleCuentaOperadora getCuentaOrdenante()
        {
            return ordenante;
        }

        public void setTipoCadenaPago(string tipoCadenaPago)
        {
            this.tipoCadenaPago = tipoCadenaPago;
        }

        public string getTipoCadenaPago() => tipoCadenaPago.cleanInput();

        public void setCertificadoPago(string certificadoPago)
        {
            this.certificadoPago = certificadoPago;
        }

        public string getCertificadoPago() => certificadoPago.cleanInput();

        public void setCadenaPago(string cadenaPago)
        {
            this.cadenaPago = cadenaPago;
        }

        public string getCadenaPago() => cadenaPago.cleanInput();

        public void setSelloPago(string selloPago)
        {
            this.selloPago = selloPago;
        }

        public string getSelloPago() => selloPago.cleanInput();

        public void setTipoCambio(double tipoCambio)
        {
            tipoCambio.isMayorACero();
            this.tipoCambio = tipoCambio;
        }

        public double getTipoCambio()
        {
            return tipoCambio;
        }

        /// <summary>
        /// Returns the live list, so changes made through it show up in
        /// countDocumentosRelacionados.
        /// </summary>
        public List<DocumentoRelacionado> getDocumentosRelacionados()
        {
            return documentosRelacionados;
        }
        public List<ImporteImpuesto> getImporteImpuesto()
        {
            return importeImpuestos;
        }

        public List<ImpuestosP> getImpuestoP(){
            return ImpuestosP;
        }

        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            // Any mismatch falls back to object.Equals, which is reference equality. For two
            // distinct Pago objects to be equal, DetallePago, ordenante and beneficiario must be
            // the very same instances.
            Pago a = (Pago)obj;
            if ((!object.ReferenceEquals(this.detallePago, a.detallePago))
                || (this.moneda != a.moneda)
                || (this.tipoCambio != a.tipoCambio)
                || (this.monto != a.monto)
                || (this.numeroOperacion != a.numeroOperacion)
                || (!object.ReferenceEquals(this.ordenante, a.ordenante))
                || (!object.ReferenceEquals(this.beneficiario, a.beneficiario))
                || (this.tipoCadenaPago != a.tipoCadenaPago)
                || (this.certificadoPago != a.certificadoPago)
                || (this.cadenaPago != a.cadenaPago)
                || (this.selloPago != a.selloPago))
            {
                return base.Equals(obj);
            }
            return true;
        }

        public override int GetHashCode()
        {
            // Combines only numeroOperacion, with null treated as empty, and monto, both of which
            // Equals compares, so equal payments hash alike. Payments with the same operation
            // number and amount get the same hash whatever their other fields hold.
            return (this.numeroOperacion ?? "").GetHashCode() ^ this.monto.GetHashCode();
        }
    }
    
}
