/*
 * Holds one payment within a payment receipt: date, form, currency, amount, bank account data and
 * chain data, along with related documents, totals and taxes. Besides the nested objects, it
 * carries flat string and Double copies of one related document and of its withheld, transferred
 * and payment-level taxes. Nothing in the class keeps the flat fields in step with the nested
 * ones.
 */
using System;
using System.Collections.Generic;

namespace Common.src.Model.Pago
{
    public class PagoModel
    {
        public String UUID { get; set; }
        public String Version { get; set; }
        public DateTime FechaPago { get; set; }
        public String FormaPago { get; set; }
        public String Moneda { get; set; }
        public String TipoCambio { get; set; }
        public Double Monto { get; set; }
        public String NumeroOperacion { get; set; }
        public String RFCEmisorCuentaOrdinaria { get; set; }
        public String NombreBancoOrdinarioExterior { get; set; }
        public String CuentaOrdenante { get; set; }
        public String RFCEmisorCuentaBeneficiaria { get; set; }
        public String CuentaBeneficiaria { get; set; }
        public String CertificadoPago { get; set; }
        public String TipoCadenaPago { get; set; }
        public String CadenaPago { get; set; }
        public String SelloPago { get; set; }
        public string Procedencia { get; set; }
        /// <summary>
        /// There is both a list and a single DocumentoRelacionado; neither is set from the other.
        /// </summary>
        public List<DocumentoRelacionadoModel> DocumentoRelacionados { get; set; }
        public TotalesModel Totales { get; set; }
        public PagoImpuestoModel ImpuestosPago { get; set; }
        /// <summary>
        /// These lists sit beside the single Totales and ImpuestosPago. None has a default, so all
        /// start null.
        /// </summary>
        public List<TotalesModel> ListaPagosTotales { get; set; }
        public DocumentoRelacionadoModel DocumentoRelacionado { get; set; }
        public List<PagoImpuestoModel> Impuestos { get; set; }
        public string IdGuidPago { get; set; }
        public string IdGuidPagos { get; set; }
        public string IdDocumento { get; set; }
        public string SerieDocumento { get; set; }
        public string DescripcionImpuestosDR { get; set; }
        public string FolioDocumento { get; set; }
        public string MonedaDocumento { get; set; }
        public string TipoCambioDocumento { get; set; }
        public string MetodoPagoDocumento { get; set; }
        public string NumeroParcialidadDocumento { get; set; }
        /// <summary>
        /// Document amounts are strings here, while DocumentoRelacionadoModel keeps them as
        /// Doubles, so copying them needs a conversion whose format the caller chooses.
        /// </summary>
        public string ImporteSaldoAnteriorDocumento { get; set; }
        public string ImportePagadoDocumento { get; set; }
        public string ObjetoImpDR { get; set; }
        public string ImporteSaldoInsolutoDocumento { get; set; } 

        /// <summary>
        /// Retention and transfer amounts are Doubles, but the payment-level tax fields after them
        /// are all strings.
        /// </summary>
        public string ImpuestoRetencionDR { get; set; }
        public string TipoFactorRetencionDR { get; set; }
        public Double TasaOCuotaRetencionDR { get; set; }
        public Double ImporteRetencionDR { get; set; }
        public Double BaseRetencionDR { get; set; }
        public string ImpuestoTrasladosDR { get; set; }
        public string TipoFactorTrasladosDR { get; set; }
        public Double TasaOCuotaTrasladosDR { get; set; }
        public Double ImporteTrasladosDR { get; set; }
        public Double BaseTrasladosDR { get; set; }
        public String ImpuestoP { get; set; }
        public string TipoImpuestoP { get; set; }
        public string TipoFactorP { get; set; }
        public string TasaCuotaP { get; set; }
        public string ImporteP { get; set; }
        public string BaseP { get; set; }



    }
}
