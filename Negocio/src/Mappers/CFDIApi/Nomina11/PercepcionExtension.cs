/*
 * Builds payroll perception records from a CFDI DetalleNomina line and moves them between the
 * Percepcion entity and PercepcionModel. Two overloads read the same five values from the CFDI
 * line. The one with extra arguments produces the entity tagged with provenance, UUID and the
 * parent perceptions GUID; the shorter one produces only the model. Entity and model conversions
 * use an AutoMapper configuration built inside each call. Each method logs and swallows
 * exceptions, so it returns a default or partly filled object, or null for the sequence.
 */
using System;
using System.Collections.Generic;
using AccesoDatos.Entities.Nomina.Nomina11;
using CFDI.src.Complementos.Nomina;
using Common.src.Enum;
using Common.src.Model.Nomina._1_1;
using AutoMapper;
using Common.Loggin;

namespace Negocio.src.Mappers.CFDIApi.Nomina11
{
    public static class PercepcionExtension
    {
        /// <summary>
        /// C# picks this overload when provenance, UUID and parent GUID are supplied. Values are
        /// copied in order, so if getConcepto throws, TipoPercepcion and Clave are set and the
        /// amounts and tags keep their defaults.
        /// </summary>
        public static Percepcion MapingCFDIToModel(this DetalleNomina percepcionNomina,
            TipoProcedencia TipoProcedencia, String uuid, String IdGuidRelacionadon)
        {
            Percepcion percepcion = new Percepcion();
            try
            {
                percepcion.TipoPercepcion = percepcionNomina.getTipo();
                percepcion.Clave = percepcionNomina.getClave();
                percepcion.Concepto = percepcionNomina.getConcepto();
                percepcion.ImporteGravado = percepcionNomina.getImporteGravado();
                percepcion.ImporteExento = percepcionNomina.getImporteExento();
                // Provenance is stored as the text produced by ParseTipoProcedencia, not as the
                // enum.
                percepcion.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                percepcion.UUID = uuid;
                // IdGuidPercepciones links the row to its parent perceptions record. The overload
                // below sets no link, UUID or provenance.
                percepcion.IdGuidPercepciones = IdGuidRelacionadon;
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Percepcino 1.1 | " + e.Message, TipoLog.LOG_INFO);
            }
            return percepcion;
        }


        /// <summary>
        /// This copies only the type, key, concept and the taxed and exempt amounts. It returns the
        /// model type, so tagging with provenance and IDs is left to whoever turns it into an
        /// entity.
        /// </summary>
        public static PercepcionModel MapingCFDIToModel(this DetalleNomina percepcionNomina)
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
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Percepcino 1.1 | " + e.Message, TipoLog.LOG_INFO);
            }
            return percepcion;
        }

        /// <summary>
        /// AutoMapper copies same-named properties from model to entity. Anything the model lacks,
        /// such as tags it never received, keeps the entity's defaults. On an exception, the blank
        /// entity is returned.
        /// </summary>
        public static Percepcion MapingModelToEntities(this PercepcionModel perepcionModel)
        {
            Percepcion percepcion = new Percepcion();
            try
            {
                var mapper = new MapperConfiguration(
                cfg => cfg.CreateMap<PercepcionModel, Percepcion>()
                ).CreateMapper();

                percepcion = mapper.Map<PercepcionModel, Percepcion>(perepcionModel);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Percepcion 1.1 | " + e.Message, TipoLog.LOG_INFO);
            }

            return percepcion;
        }

        /// <summary>
        /// This runs in the reverse direction with the same name-matching rule. A failure gives a
        /// new, empty PercepcionModel instead of null.
        /// </summary>
        public static PercepcionModel MapingEntitiesToModel(this Percepcion percepcion)
        {
            PercepcionModel percepcionModel = new PercepcionModel();
            try
            {
                var mapper = new MapperConfiguration(
                cfg => cfg.CreateMap<Percepcion , PercepcionModel>()
                ).CreateMapper();

                percepcionModel = mapper.Map<Percepcion, PercepcionModel>(percepcion);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Percepcion 1.1 | " + e.Message, TipoLog.LOG_INFO);
            }

            return percepcionModel;
        }

        /// <summary>
        /// The sequence is mapped element by element from the single Percepcion map. It is null
        /// when mapping throws, so callers should check before iterating.
        /// </summary>
        public static IEnumerable<PercepcionModel> MapingIEnumerableEntitiesToModel(this IEnumerable<Percepcion> percepcion)
        {
            IEnumerable<PercepcionModel> percepcionModel = null;
            try
            {
                var mapper = new MapperConfiguration(
                cfg => cfg.CreateMap<Percepcion,  PercepcionModel>()
                ).CreateMapper();

                percepcionModel = mapper.Map<IEnumerable<PercepcionModel>>(percepcion);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Percepcion 1.1 | " + e.Message, TipoLog.LOG_INFO);
            }

            return percepcionModel;
        }

    }
}
