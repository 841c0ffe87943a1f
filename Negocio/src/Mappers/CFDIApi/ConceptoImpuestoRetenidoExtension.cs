using AutoMapper;
using Common.src.Enum;
using Common.src.Model;
using System;
using System.Collections.Generic;

namespace Negocio.src.Mappers.CFDIApi
{
    /// <summary>
    /// Maps one withheld tax of a line item between the parsed invoice, the application model and
    /// the storage record. Every method logs an exception and returns what it has built so far
    /// instead of throwing.
    /// </summary>
    public static class ConceptoImpuestoRetenidoExtension
    {
        /// <summary>
        /// Despite the name, this overload returns the storage record, tagged with the source, the
        /// invoice UUID and the key of the owning line item. A failure part way through leaves the
        /// fields after the failing getter at their defaults.
        /// </summary>
        public static Common.src.Entidades.ConceptoImpuestoRetenido MapingCFDIToModel(this CFDI.src.Impuesto conceptoImpuestoRetenidoCFDI, string uuid, TipoProcedencia TipoProcedencia, string IdGuidConcepto)
        {
            Common.src.Entidades.ConceptoImpuestoRetenido conceptoImpuestoRetenidos = new Common.src.Entidades.ConceptoImpuestoRetenido();
            try
            {
                conceptoImpuestoRetenidos.Base = conceptoImpuestoRetenidoCFDI.getBase();
                conceptoImpuestoRetenidos.Impuesto = conceptoImpuestoRetenidoCFDI.getTipoImpuesto();
                conceptoImpuestoRetenidos.TipoFactor = conceptoImpuestoRetenidoCFDI.getTipoFactor();
                // The rate is stored as text, so the record keeps whatever string Convert.ToString
                // produces for the getter's value under the current culture.
                conceptoImpuestoRetenidos.TasaCouta = Convert.ToString(conceptoImpuestoRetenidoCFDI.getTasaCouta());
                conceptoImpuestoRetenidos.Importe = conceptoImpuestoRetenidoCFDI.getImporte();
                conceptoImpuestoRetenidos.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                conceptoImpuestoRetenidos.UUID = uuid;
                conceptoImpuestoRetenidos.IdGuidConcepto = IdGuidConcepto;
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear ConceptoImpuestoRetenido | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return conceptoImpuestoRetenidos;
        }

        /// <summary>
        /// This overload fills only the tax values; source, UUID and parent key stay unset on the
        /// model.
        /// </summary>
        public static Common.src.Model.ConceptoImpuestoRetenidoModel MapingCFDIToModel(this CFDI.src.Impuesto conceptoImpuestoRetenidoCFDI)
        {
            Common.src.Model.ConceptoImpuestoRetenidoModel conceptoImpuestoRetenidos = new Common.src.Model.ConceptoImpuestoRetenidoModel();
            try
            {
                conceptoImpuestoRetenidos.Base = conceptoImpuestoRetenidoCFDI.getBase();
                conceptoImpuestoRetenidos.Impuesto = conceptoImpuestoRetenidoCFDI.getTipoImpuesto();
                conceptoImpuestoRetenidos.TipoFactor = conceptoImpuestoRetenidoCFDI.getTipoFactor();
                conceptoImpuestoRetenidos.TasaCouta = Convert.ToString(conceptoImpuestoRetenidoCFDI.getTasaCouta());
                conceptoImpuestoRetenidos.Importe = conceptoImpuestoRetenidoCFDI.getImporte();
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear ConceptoImpuestoRetenido | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return conceptoImpuestoRetenidos;
        }

        /// <summary>
        /// A new MapperConfiguration is built on every call, so each mapping pays the full
        /// configuration cost.
        /// </summary>
        public static Common.src.Entidades.ConceptoImpuestoRetenido MapingModelToEntities(this ConceptoImpuestoRetenidoModel impuestoModel)
        {
            Common.src.Entidades.ConceptoImpuestoRetenido impuestos = new Common.src.Entidades.ConceptoImpuestoRetenido();
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<ConceptoImpuestoRetenidoModel, Common.src.Entidades.ConceptoImpuestoRetenido>();
                });

                var mapper = config.CreateMapper();
                // On an exception the caller gets the empty record created above, not null.
                impuestos = mapper.Map<ConceptoImpuestoRetenidoModel, Common.src.Entidades.ConceptoImpuestoRetenido>(impuestoModel);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear ConceptoImpuestoRetenido | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return impuestos;
        }

        public static Common.src.Model.ConceptoImpuestoRetenidoModel MapingEntitiesToModel(this Common.src.Entidades.ConceptoImpuestoRetenido impuesto)
        {
            Common.src.Model.ConceptoImpuestoRetenidoModel impuestos = new Common.src.Model.ConceptoImpuestoRetenidoModel();
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<Common.src.Entidades.ConceptoImpuestoRetenido, Common.src.Model.ConceptoImpuestoRetenidoModel>();
                });

                var mapper = config.CreateMapper();
                impuestos = mapper.Map<Common.src.Entidades.ConceptoImpuestoRetenido, Common.src.Model.ConceptoImpuestoRetenidoModel>(impuesto);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear ConceptoImpuestoRetenido | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return impuestos;
        }

        /// <summary>
        /// Returns null when mapping throws, unlike the single-item methods, which return an empty
        /// object.
        /// </summary>
        public static IEnumerable<ConceptoImpuestoRetenidoModel> MapingIEnumerableEntitiesToModel(this IEnumerable<Common.src.Entidades.ConceptoImpuestoRetenido> impuestoRetenido)
        {
            IEnumerable<Common.src.Model.ConceptoImpuestoRetenidoModel> impuestoRetenidos = null;
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<Common.src.Entidades.ConceptoImpuestoRetenido, Common.src.Model.ConceptoImpuestoRetenidoModel>();
                });

                var mapper = config.CreateMapper();
                impuestoRetenidos = mapper.Map<IEnumerable<Common.src.Model.ConceptoImpuestoRetenidoModel>>(impuestoRetenido);

            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear ConceptoImpuestoRetenido | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return impuestoRetenidos;
        }
    }
}
