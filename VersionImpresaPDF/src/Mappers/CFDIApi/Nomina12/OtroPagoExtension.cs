/*
 * Turns one other-payment entry of a CFDI payroll complement into a storage entity or a plain
 * model, and maps between that model and the entity with AutoMapper. The entry arrives as the
 * generic DetalleNomina detail type. Only its type, key, concept and one amount are copied. The
 * entity overload also stores the UUID, the origin code, the parent payroll key and the row's own
 * key. All methods log and swallow exceptions, returning a default object, or null from the
 * sequence mapper.
 */
using AccesoDatos.Entities.Nomina.Nomina12;
using AutoMapper;
using CFDI.src.Complementos.Nomina;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Nomina._1_2;
using System;
using System.Collections.Generic;
using PE = Common.src.Enum.ParseTipoProcedencia;
using OtroPago = AccesoDatos.Entities.Nomina.Nomina12.OtroPago;

namespace VersionImpresaPDF.src.Mappers.CFDIApi.Nomina12
{
    public class OtroPagoExtension
    {

        /// <summary>
        /// Argument order here is uuid, payroll key, origin, then the row key, which differs from
        /// the root payroll mapper. uuid and the payroll key are adjacent strings, so passing them
        /// in swapped order still compiles. Fields set before a throwing getter keep their values,
        /// and the keys after it stay empty.
        /// </summary>
        public static OtroPago MapingCFDIToModel(DetalleNomina otroPagoCFDI, String uuid, String IdGuidNomina, TipoProcedencia TipoProcedencia, String IdGuidOtroPago)
        {

            OtroPago otroPago = new OtroPago();

            try
            {

                // The other-payment type is read from the detail's generic getTipo().
                otroPago.TipoOtroPago = otroPagoCFDI.getTipo();
                otroPago.Clave = otroPagoCFDI.getClave();
                otroPago.Concepto = otroPagoCFDI.getConcepto();
                // Importe is read from getImporteExento(); no other amount getter of the detail is
                // used.
                otroPago.Importe = otroPagoCFDI.getImporteExento();
                otroPago.Procedencia = PE.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                otroPago.UUID = uuid;
                otroPago.IdGuidNomina = IdGuidNomina;
                otroPago.IdGuidOtroPago = IdGuidOtroPago;
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear los datos de otroPago V12 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return otroPago;

        }

        /// <summary>
        /// Copies the same four value fields as the entity overload, with no keys and no origin.
        /// </summary>
        public static OtroPagoModel MapingCFDIToModel(DetalleNomina otroPagoCFDI)
        {

            OtroPagoModel otroPago = new OtroPagoModel();

            try
            {

                otroPago.TipoOtroPago = otroPagoCFDI.getTipo();
                otroPago.Clave = otroPagoCFDI.getClave();
                otroPago.Concepto = otroPagoCFDI.getConcepto();
                otroPago.Importe = otroPagoCFDI.getImporteExento();
            }
            catch (Exception ex)
            {

                LoggerService.LogError("Error en mapear los datos de otroPago V12 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return otroPago;

        }





        #region Conversion Model -> Entities -> Model

        /// <summary>
        /// Builds a new per-call AutoMapper configuration and matches properties by name. The
        /// default entity is returned only if mapping throws.
        /// </summary>
        public static OtroPago MapingModelToEntities(OtroPagoModel model)
        {
            OtroPago nomina = new OtroPago();

            try
            {
                var config = new MapperConfiguration(cfg => {
                    cfg.CreateMap<OtroPagoModel, OtroPago>();
                });

                IMapper iMapper = config.CreateMapper();

                nomina = iMapper.Map<OtroPagoModel, OtroPago>(model);

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear OtroPago | " + ex.Message, TipoLog.LOG_INFO);
            }

            return nomina;
        }

        /// <summary>
        /// Reverse direction. A failure is logged, and a new, empty model is returned.
        /// </summary>
        public static OtroPagoModel MapingEntitiesToModel(OtroPago entidad)
        {
            OtroPagoModel nomina = new OtroPagoModel();

            try
            {

                var config = new MapperConfiguration(cfg =>
                    {
                        cfg.CreateMap<OtroPago, OtroPagoModel>();
                    });

                IMapper iMapper = config.CreateMapper();

                nomina = iMapper.Map<OtroPago, OtroPagoModel>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear OtroPago | " + ex.Message, TipoLog.LOG_INFO);
            }

            return nomina;
        }

        /// <summary>
        /// Returns null when configuration or mapping throws, so callers need a null check before
        /// enumerating.
        /// </summary>
        public static IEnumerable<OtroPagoModel> MapingIEnumerableEntitiesToModel(IEnumerable<OtroPago> entidad)
        {
            IEnumerable<OtroPagoModel> facturaModel = null;
            
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<OtroPago, OtroPagoModel>();
                });

                IMapper iMapper = config.CreateMapper();

                facturaModel = iMapper.Map<IEnumerable<OtroPagoModel>>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear OtroPago | " + ex.Message, TipoLog.LOG_INFO);
            }

            return facturaModel;
        }


        #endregion
    }
}
