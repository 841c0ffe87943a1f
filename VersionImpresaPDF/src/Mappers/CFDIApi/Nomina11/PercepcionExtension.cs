/*
 * Maps a single payroll 1.1 perception line between the parsed CFDI detail item, the Percepcion
 * entity and PercepcionModel. The entity overload of MapingCFDIToModel adds origin, invoice UUID
 * and a parent GUID stored as IdGuidPercepciones. PercepcionesExtension writes the same key on the
 * perceptions group, so each line can be matched to its group. The model overload copies only the
 * type, key, concept, and taxed and exempt amounts. AutoMapper handles conversion between entity
 * and model, and each method logs exceptions instead of throwing, returning its starting object or
 * null.
 */
using AccesoDatos.Entities.Nomina.Nomina11;
using AutoMapper;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Nomina._1_1;
using System;
using System.Collections.Generic;

namespace VersionImpresaPDF.src.Mappers.CFDIApi.Nomina11
{
    public class PercepcionExtension
    {
        /// <summary>
        /// If the detail item is null, the first getter throws, and the returned entity carries
        /// none of the fields, not even the UUID or the parent GUID.
        /// </summary>
        public static Percepcion MapingCFDIToModel(CFDI.src.Complementos.Nomina.DetalleNomina percepcionNomina, TipoProcedencia TipoProcedencia, string uuid, string IdGuidRelacionadon)
        {
            Percepcion percepcion = new Percepcion();
            try
            {
                percepcion.TipoPercepcion = percepcionNomina.getTipo();
                percepcion.Clave = percepcionNomina.getClave();
                percepcion.Concepto = percepcionNomina.getConcepto();
                // The taxed and exempt amounts are kept separate. The group totals in
                // PercepcionesExtension are read from the CFDI, not summed from these lines.
                percepcion.ImporteGravado = percepcionNomina.getImporteGravado();
                percepcion.ImporteExento = percepcionNomina.getImporteExento();
                percepcion.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                percepcion.UUID = uuid;
                percepcion.IdGuidPercepciones = IdGuidRelacionadon;
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear percepcion 1.1 | " + ex.Message, TipoLog.LOG_INFO);
            }
            return percepcion;
        }
        public static PercepcionModel MapingCFDIToModel(CFDI.src.Complementos.Nomina.DetalleNomina percepcionNomina)
        {
            PercepcionModel percepcion = new PercepcionModel();
            try
            {
                percepcion.TipoPercepcion = percepcionNomina.getTipo();
                percepcion.Clave = percepcionNomina.getClave();
                percepcion.Concepto = percepcionNomina.getConcepto();
                percepcion.ImporteGravado = percepcionNomina.getImporteGravado();
                percepcion.ImporteExento = percepcionNomina.getImporteExento();
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear percepcion 1.1 | " + ex.Message, TipoLog.LOG_INFO);
            }
            return percepcion;
        }
        /// <summary>
        /// A new configuration is built on each call, and property names decide what is copied. A
        /// failure returns the empty Percepcion created before the try.
        /// </summary>
        public static Percepcion MapingModelToEntities(PercepcionModel perepcionModel)
        {
            Percepcion percepcion = new Percepcion();
            try
            {

                IMapper iMapper = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<PercepcionModel, Percepcion>();
                }).CreateMapper();

                percepcion = iMapper.Map<PercepcionModel, Percepcion>(perepcionModel);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear percepcion 1.1 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return percepcion;
        }

        /// <summary>
        /// A failure returns a blank model that looks the same as a line with no data.
        /// </summary>
        public static PercepcionModel MapingEntitiesToModel(Percepcion percepcion)
        {
            PercepcionModel modelPercepcion = new PercepcionModel();
            try
            {

                IMapper iMapper = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<Percepcion, PercepcionModel>();
                }).CreateMapper();

                modelPercepcion = iMapper.Map<Percepcion, PercepcionModel>(percepcion);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear percepcion 1.1 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return modelPercepcion;
        }

        /// <summary>
        /// The result is null on failure, so callers must check it before enumerating.
        /// </summary>
        public static IEnumerable<PercepcionModel> MapingIEnumerableEntitiesToModel(IEnumerable<Percepcion> percepcion)
        {
            IEnumerable<PercepcionModel> percepcionModel = null;
            try
            {

                IMapper iMapper = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<Percepcion, PercepcionModel>();
                }).CreateMapper();

                percepcionModel = iMapper.Map<IEnumerable<PercepcionModel>>(percepcion);

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear percepcion 1.1 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return percepcionModel;
        }
    }
}
