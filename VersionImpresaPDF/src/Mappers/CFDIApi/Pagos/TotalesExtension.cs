/*
 * Takes the totals section of a CFDI payment complement into a Totales entity or a TotalesModel
 * and converts between them with AutoMapper. The section covers withholdings per tax, transferred
 * bases and taxes per VAT rate, the exempt base and the total paid amount. The CFDI Totales type
 * is written with its full namespace in every place it appears, while unqualified Totales names
 * the entity being built. All methods are static and stateless. Each one logs and swallows any
 * exception and returns what it had built.
 */
using Common;
using Common.src.Entidades.Pago;
using Common.src.Enum;
using Common.src.Model.Pago;
using Common.Loggin;
using Common.src.Model.Nomina._1_2;
using System;
using System.Collections.Generic;

namespace VersionImpresaPDF.src.Mappers.CFDIApi.Pagos
{
    public class TotalesExtension
    {

        /// <summary>
        /// Here IdGuidPagos comes before TipoProcedencia, the reverse of the order in the sibling
        /// mappers. Eleven totals are copied as returned, then the origin code, uuid and payment
        /// link are set. An exception stops the copy at the failing getter: a throw in
        /// getTotalTrasladosBaseIVA8 leaves five fields filled, the three withholdings and the two
        /// IVA 16 values, and everything after them at defaults.
        /// </summary>
        public static Totales MapingCFDIToModel(CFDI.src.Complementos.Pagos.Totales toalesCFDI, string uuid, string IdGuidPagos, TipoProcedencia TipoProcedencia)
        {
            Common.src.Entidades.Pago.Totales clase = new Common.src.Entidades.Pago.Totales();
            try
            {
                clase.TotalRetencionesIVA = toalesCFDI.getTotalRetencionesIVA();
                clase.TotalRetencionesISR = toalesCFDI.getTotalRetencionesISR();
                clase.TotalRetencionesIEPS = toalesCFDI.getTotalRetencionesIEPS();
                clase.TotalTrasladosBaseIVA16 = toalesCFDI.getTotalTrasladosBaseIVA16();
                clase.TotalTrasladosImpuestoIVA16 = toalesCFDI.getTotalTrasladosImpuestoIVA16();
                clase.TotalTrasladosBaseIVA8 = toalesCFDI.getTotalTrasladosBaseIVA8();
                clase.TotalTrasladosImpuestoIVA8 = toalesCFDI.getTotalTrasladosImpuestoIVA8();
                clase.TotalTrasladosBaseIVA0 = toalesCFDI.getTotalTrasladosBaseIVA0();
                clase.TotalTrasladosImpuestoIVA0 = toalesCFDI.getTotalTrasladosImpuestoIVA0();
                clase.TotalTrasladosBaseIVAExento = toalesCFDI.getTotalTrasladosBaseIVAExento();
                clase.MontoTotalPagos = toalesCFDI.getMontoTotalPagos();
                // Set only after all eleven totals are copied, so any earlier failure leaves
                // origin, UUID and IdGuidPagos empty.
                clase.Procedencia = Common.src.Enum.ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                clase.UUID = uuid;
                clase.IdGuidPagos = IdGuidPagos;
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Totales | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return clase;
        }


        /// <summary>
        /// Model overload that copies the same eleven totals without uuid, origin or payment link.
        /// </summary>
        public static TotalesModel MapingCFDIToModel(CFDI.src.Complementos.Pagos.Totales pagoCFDI)
        {
            TotalesModel clase = new TotalesModel();
            try
            {
                clase.TotalRetencionesIVA = pagoCFDI.getTotalRetencionesIVA();
                clase.TotalRetencionesISR = pagoCFDI.getTotalRetencionesISR();
                clase.TotalRetencionesIEPS = pagoCFDI.getTotalRetencionesIEPS();
                clase.TotalTrasladosBaseIVA16 = pagoCFDI.getTotalTrasladosBaseIVA16();
                clase.TotalTrasladosImpuestoIVA16 = pagoCFDI.getTotalTrasladosImpuestoIVA16();
                clase.TotalTrasladosBaseIVA8 = pagoCFDI.getTotalTrasladosBaseIVA8();
                clase.TotalTrasladosImpuestoIVA8 = pagoCFDI.getTotalTrasladosImpuestoIVA8();
                clase.TotalTrasladosBaseIVA0 = pagoCFDI.getTotalTrasladosBaseIVA0();
                clase.TotalTrasladosImpuestoIVA0 = pagoCFDI.getTotalTrasladosImpuestoIVA0();
                clase.TotalTrasladosBaseIVAExento = pagoCFDI.getTotalTrasladosBaseIVAExento();
                clase.MontoTotalPagos = pagoCFDI.getMontoTotalPagos();
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Totales | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return clase;
        }

        public static Totales MapingModelToEntities(TotalesModel model)
        {
            Common.src.Entidades.Pago.Totales clase = new Common.src.Entidades.Pago.Totales();
            try
            {
                // Rebuilt on each call, and members are paired by identical names.
                var mapper = new AutoMapper.MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<TotalesModel, Totales>();
                }).CreateMapper();
                // Replaces the empty entity created above. If configuration or mapping throws,
                // that empty entity is returned.
                clase = mapper.Map<TotalesModel, Totales>(model);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Totales | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return clase;
        }



        public static TotalesModel MapingEntitiesToModel(Totales entidad)
        {
            TotalesModel clase = new TotalesModel();

            try
            {
                var mapper = new AutoMapper.MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<Totales, TotalesModel>();
                }).CreateMapper();
                // On failure the new empty model created above is returned, not null.
                clase = mapper.Map<Totales,TotalesModel>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Totales | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return clase;
        }

        public static IEnumerable<TotalesModel> MapingIEnumerableEntitiesToModel(IEnumerable<Totales> entidad)
        {
            // Starts as null, so a failure returns null rather than an empty collection.
            IEnumerable<TotalesModel> clase = null;
            try
            {
                var mapper = new AutoMapper.MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<Totales, TotalesModel>();
                }).CreateMapper();
                clase= mapper.Map<IEnumerable<TotalesModel>>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Totales | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return clase;
        }

    }
}
