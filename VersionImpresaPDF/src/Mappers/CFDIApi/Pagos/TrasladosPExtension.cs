/*
 * Maps a transferred tax (TrasladoP) from a CFDI payment complement into an entity linked to its
 * document and parent tax record, or into a bare model. Both overloads read the CFDI properties
 * directly. Each one logs and swallows any exception and returns the object as filled up to the
 * failure.
 */
using AutoMapper;
using Common;
using Common.src.Entidades.Pago;
using Common.src.Enum;
using Common.src.Model.Pago;
using CFDI.src.Complementos.Pagos;
using Common.Loggin;
using System;



namespace VersionImpresaPDF.src.Mappers.CFDIApi.Pagos
{
    public class TrasladosPExtension
    {


        /// <summary>
        /// TasaOCuotaP is the only value converted, into the TasaCouta string, while the other four
        /// are assigned as read. The origin code, uuid and IdGuidPagoImpuesto come last, so any
        /// earlier failure leaves them unset.
        /// </summary>
        public static PagoImpuestoTrasladado MapingCFDIToModel(TrasladoP pagoImpuestoTrasladadoCFDI, string uuid,TipoProcedencia TipoProcedencia, string IdGuidPagoImpuesto)
        {
            PagoImpuestoTrasladado clase = new PagoImpuestoTrasladado();
            try
            {
                clase.Impuesto = pagoImpuestoTrasladadoCFDI.ImpuestoP;
                clase.TipoFactor = pagoImpuestoTrasladadoCFDI.TipoFactorP;
                clase.TasaCouta = System.Convert.ToString(pagoImpuestoTrasladadoCFDI.TasaOCuotaP);
                clase.Importe = pagoImpuestoTrasladadoCFDI.ImporteP;
                clase.Base = pagoImpuestoTrasladadoCFDI.BaseP;
                clase.Procedencia = Common.src.Enum.ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                clase.UUID = uuid;
                clase.IdGuidPagoImpuesto = IdGuidPagoImpuesto;
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear PagoImpuestoTrasladado | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return clase;
        }

        /// <summary>
        /// The same five values as the entity overload, with the rate also turned into a string,
        /// but with no linking fields.
        /// </summary>
        public static PagoImpuestoTrasladadoModel MapingCFDIToModel(TrasladoP pagoImpuestoTrasladadoCFDI)
        {
            PagoImpuestoTrasladadoModel clase = new PagoImpuestoTrasladadoModel();
            try
            {
                clase.Impuesto = pagoImpuestoTrasladadoCFDI.ImpuestoP;
                clase.TipoFactor = pagoImpuestoTrasladadoCFDI.TipoFactorP;
                clase.TasaCouta = System.Convert.ToString(pagoImpuestoTrasladadoCFDI.TasaOCuotaP);
                clase.Importe = pagoImpuestoTrasladadoCFDI.ImporteP;
                clase.Base = pagoImpuestoTrasladadoCFDI.BaseP;
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear TrasladadosP | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return clase;
        }
    }
}
