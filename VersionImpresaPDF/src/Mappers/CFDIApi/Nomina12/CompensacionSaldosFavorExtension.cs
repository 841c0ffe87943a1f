/*
 * Maps the favourable-balance compensation from a CFDI payroll complement, with its balance, year
 * and remaining balance. The target is either an entity linked to its document and parent
 * other-payment or a bare model, and AutoMapper converts between the entity and the model. All
 * methods are static and stateless. Each one catches any exception, logs its message with the info
 * log type and returns its result as far as it was built.
 */
using System;
using System.Collections.Generic;
using Common;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model.Nomina._1_2;
using CFDI.src.Complementos.Nomina;
using Common.Loggin;
using AccesoDatos.Entities.Nomina.Nomina12;

namespace VersionImpresaPDF.src.Mappers.CFDIApi.Nomina12
{
    public class CompensacionSaldosFavorExtension
    {

        /// <summary>
        /// The values are copied as the getters return them, with no conversion, then the origin
        /// code, uuid and IdGuidOtroPago link the entity to its document and parent other-payment.
        /// An exception part way through leaves earlier fields set. For example, if getAno throws,
        /// SaldoFavor is filled but Ano, RemanenteSaldoFavor and the three link fields keep their
        /// defaults.
        /// </summary>
        public static CompensacionSaldosFavor MapingCFDIToModel(CompensacionSaldo compesacionSaldoCFDI, string uuid, TipoProcedencia TipoProcedencia, string IdGuidOtroPago)
        {
            CompensacionSaldosFavor clase = new CompensacionSaldosFavor();
            try
            {
                clase.SaldoFavor = compesacionSaldoCFDI.getSaldoFavor();
                clase.Ano = compesacionSaldoCFDI.getAno();
                clase.RemanenteSaldoFavor = compesacionSaldoCFDI.getRemanenteSaldoFavor();
                clase.Procedencia = Common.src.Enum.ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                clase.UUID = uuid;
                clase.IdGuidOtroPago = IdGuidOtroPago;
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear los datos de CompensacionSaldosFavor V12 | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return clase;
        }

        /// <summary>
        /// Copies the same three values but sets no uuid, origin or parent link, so the result
        /// carries only the amounts and year.
        /// </summary>
        public static CompensacionSaldosFavorModel MapingCFDIToModel(CompensacionSaldo compesacionSaldoCFDI)
        {
            CompensacionSaldosFavorModel clase = new CompensacionSaldosFavorModel();
            try
            {
                clase.SaldoFavor = compesacionSaldoCFDI.getSaldoFavor();
                clase.Ano = compesacionSaldoCFDI.getAno();
                clase.RemanenteSaldoFavor = compesacionSaldoCFDI.getRemanenteSaldoFavor();
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear los datos de CompensacionSaldosFavor V12 | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return clase;
        }

        public static CompensacionSaldosFavor MapingModelToEntities(CompensacionSaldosFavorModel model)
        {
            CompensacionSaldosFavor clase = new CompensacionSaldosFavor();
            try
            {
                // The map is configured on every call and pairs members by matching names. A
                // property renamed on only one side stays at its default without any error from
                // this method.
                var mapper = new AutoMapper.MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<CompensacionSaldosFavorModel, CompensacionSaldosFavor>();
                }).CreateMapper();
                // If mapping throws, the empty entity created above is returned instead of null.
                clase = mapper.Map<CompensacionSaldosFavorModel, CompensacionSaldosFavor>(model);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear CompensacionSaldosFavorModel | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return clase;
        }



        public static CompensacionSaldosFavorModel MapingEntitiesToModel(CompensacionSaldosFavor entidad)
        {
            CompensacionSaldosFavorModel clase = new CompensacionSaldosFavorModel();

            try
            {
                var mapper = new AutoMapper.MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<CompensacionSaldosFavor, CompensacionSaldosFavorModel>();
                }).CreateMapper();
                clase = mapper.Map<CompensacionSaldosFavor, CompensacionSaldosFavorModel>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear CompensacionSaldosFavorModel | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return clase;
        }

        public static IEnumerable<CompensacionSaldosFavorModel> MapingIEnumerableEntitiesToModel(IEnumerable<CompensacionSaldosFavor> entidad)
        {
            // Starts from null, so a failed collection mapping returns null, whereas the
            // single-object methods return an empty instance.
            IEnumerable<CompensacionSaldosFavorModel> clase = null;
            try
            {
                var mapper = new AutoMapper.MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<CompensacionSaldosFavor, CompensacionSaldosFavorModel>();
                }).CreateMapper();
                clase = mapper.Map<IEnumerable<CompensacionSaldosFavorModel>>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear CompensacionSaldosFavorModel | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return clase;
        }

    }
}
