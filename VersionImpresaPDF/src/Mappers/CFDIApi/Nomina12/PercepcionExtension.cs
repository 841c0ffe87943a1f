/*
 * Converts one payroll perception between three shapes: the parsed CFDI DetalleNomina, the
 * Percepcion entity and the PercepcionModel. The CFDI is read field by field through its getters,
 * either into an entity that also carries the UUID, origin and two GUID keys passed in, or into a
 * bare model. Entity and model are then converted both ways, singly or as a sequence, by
 * AutoMapper. Every method catches any exception, logs its message and returns what it built so
 * far instead of throwing.
 */
using AccesoDatos.Entities.Nomina.Nomina12;
using AutoMapper;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Nomina._1_2;
using System;
using System.Collections.Generic;

namespace VersionImpresaPDF.src.Mappers.CFDIApi.Nomina12
{
    public class PercepcionExtension {
        /// <summary>
        /// Fields are copied in order, so a getter that throws leaves the earlier fields set and
        /// the later ones at their defaults, including UUID and both GUIDs. For example, a failure
        /// in getConcepto keeps only TipoPercepcion and Clave.
        /// </summary>
        public static Percepcion MapingCFDIToModel(CFDI.src.Complementos.Nomina.DetalleNomina percepcionCFDI, string uuid, string IdGuidPercepciones, TipoProcedencia TipoProcedencia, string IdGuidPercepcion) {

            Percepcion model = new Percepcion();
            try
            {
                model.TipoPercepcion = percepcionCFDI.getTipo();
                model.Clave = percepcionCFDI.getClave();
                model.Concepto = percepcionCFDI.getConcepto();
                model.ImporteGravado = percepcionCFDI.getImporteGravado();
                model.ImporteExento = percepcionCFDI.getImporteExento();
                // Procedencia holds the string that ParseTipoProcedencia returns for the enum
                // value, not the enum itself.
                model.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                model.UUID = uuid;
                model.IdGuidPercepciones = IdGuidPercepciones;
                model.IdGuidPercepcion = IdGuidPercepcion;
            }
            catch (Exception x)
            {
                LoggerService.LogError("Error en mapear los datos de Percepcion V12 | " + x.Message);
            }
            return model;
        }

        /// <summary>
        /// Copies the same five CFDI values as the overload above, without origin or keys, so the
        /// result holds only what the CFDI carries.
        /// </summary>
        public static PercepcionModel MapingCFDIToModel(CFDI.src.Complementos.Nomina.DetalleNomina percepcionCFDI) {

            PercepcionModel modelo = new PercepcionModel();
            try
            {
                modelo.TipoPercepcion = percepcionCFDI.getTipo();
                modelo.Clave = percepcionCFDI.getClave();
                modelo.Concepto = percepcionCFDI.getConcepto();
                modelo.ImporteGravado = percepcionCFDI.getImporteGravado();
                modelo.ImporteExento = percepcionCFDI.getImporteExento();
            }
            catch (Exception x)
            {
                LoggerService.LogError("Error en mapear los datos de Percepcion V12 | " + x.Message);
            }
            return modelo;
        }

        public static Percepcion MapingModelToEntities(PercepcionModel model) {
            Percepcion p = new Percepcion();
            try
            {
                // A new configuration is built on every call. AutoMapper matches properties by
                // name, so only members named alike on both types are copied.
                var configurationMapper = new MapperConfiguration(cfg => cfg.CreateMap<PercepcionModel, Percepcion>());
                IMapper iMapper = configurationMapper.CreateMapper();
                p = iMapper.Map<PercepcionModel, Percepcion>(model);
            }
            catch (Exception x)
            {
                LoggerService.LogError("Error en mapear Percepcion | " + x.Message);

            }

            return p;
        }

        public static PercepcionModel MapingEntitiesToModel(Percepcion entidad) {
            PercepcionModel p = new PercepcionModel();
            try
            {
                // Same per-call configuration as above, in the reverse direction, and the same
                // fallback to an empty new instance on failure.
                var configurationMapper = new MapperConfiguration(cfg => cfg.CreateMap<Percepcion, PercepcionModel>());
                IMapper iMapper = configurationMapper.CreateMapper();
                p = iMapper.Map<Percepcion, PercepcionModel>(entidad);
            }
            catch (Exception x)
            {
                LoggerService.LogError("Error en mapear PagoDocumentoRelacionado | " + x.Message);

            }
            return p;
        }

        public static IEnumerable<PercepcionModel> MapingIEnumerableEntitiesToModel(IEnumerable<Percepcion> entidad) {
            IEnumerable<PercepcionModel> p = null;
            try
            {
                var configurationMapper = new MapperConfiguration(cfg => cfg.CreateMap<Percepcion, PercepcionModel>());
                IMapper iMapper = configurationMapper.CreateMapper();
                // The sequence is mapped through the element map registered above. On failure this
                // returns null, not an empty sequence, so callers must check for null.
                p = iMapper.Map<IEnumerable<PercepcionModel>>(entidad);
            }
            catch (Exception x)
            {
                LoggerService.LogError("Error en mapear Percepcion | " + x.Message);

            }
            return p;
        }
    }
}
