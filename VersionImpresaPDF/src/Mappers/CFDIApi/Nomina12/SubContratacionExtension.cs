/*
 * Converts a subcontracting entry, an RFC and a time percentage, between the parsed CFDI
 * SubContracion node, the SubContratacion entity and the SubContratacionModel. The entity overload
 * also records the UUID, origin and the employee key, while the model overload copies only the two
 * CFDI values. Entity and model are converted both ways with AutoMapper. Failures are logged and
 * never thrown.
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
    public class SubContratacionExtension {
        /// <summary>
        /// IdGuidEmpleado ties the entry to its employee record rather than to a perceptions node.
        /// </summary>
        public static SubContratacion MapingCFDIToModel(CFDI.src.Complementos.Nomina.SubContracion subContratacionCFDI, string uuid, TipoProcedencia tipoProcedencia, string IdGuidEmpleado) {

            SubContratacion model = new SubContratacion();
            try
            {
                // The RFC is read through the nested getRFCLaboral() object. Because this is the
                // first assignment, a null there or any throw leaves every field, including UUID
                // and the key, at its default.
                model.RFCLaboral = subContratacionCFDI.getRFCLaboral().getRFC();
                model.PorcentajeTiempo = subContratacionCFDI.getPorcentajeTiempo();
                model.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(tipoProcedencia);
                model.UUID = uuid;
                model.IdGuidEmpleado = IdGuidEmpleado;
            }
            catch (Exception x)
            {
                LoggerService.LogError("Error en mapear los datos de SubContratacion V12 | " + x.Message);
            }
            return model;
        }

        public static SubContratacionModel MapingCFDIToModel(CFDI.src.Complementos.Nomina.SubContracion subContratacionCFDI) {
            SubContratacionModel modelo = new SubContratacionModel();

            try
            {
                // Same nested read as above. If it fails, the model is returned with both fields
                // at their defaults.
                modelo.RFCLaboral = subContratacionCFDI.getRFCLaboral().getRFC();
                modelo.PorcentajeTiempo = subContratacionCFDI.getPorcentajeTiempo();
            }
            catch (Exception x)
            {
                LoggerService.LogError("Error en mapear los datos de SubContratacion V12 | " + x.Message);
            }

            return modelo;
        }

        public static SubContratacion MapingModelToEntities(SubContratacionModel model) {
            SubContratacion p = new SubContratacion();
            try
            {
                // A new configuration is built per call, and properties are matched by name.
                var configurationMapper = new MapperConfiguration(cfg => cfg.CreateMap<SubContratacionModel, SubContratacion>());
                IMapper iMapper = configurationMapper.CreateMapper();
                p = iMapper.Map<SubContratacionModel, SubContratacion>(model);
            }
            catch (Exception x)
            {
                LoggerService.LogError("Error en mapear PagoDocumentoRelacionado | " + x.Message);

            }
            return p;
        }

        public static SubContratacionModel MapingEntitiesToModel(SubContratacion entidad) {
            SubContratacionModel p = new SubContratacionModel();
            try
            {
                var configurationMapper = new MapperConfiguration(cfg => cfg.CreateMap<SubContratacion, SubContratacionModel>());
                IMapper iMapper = configurationMapper.CreateMapper();
                // The empty model is kept if mapping throws.
                p = iMapper.Map<SubContratacion, SubContratacionModel>(entidad);
            }
            catch (Exception x)
            {
                LoggerService.LogError("Error en mapear SubContratacion | " + x.Message);

            }
            return p;
        }

        public static IEnumerable<SubContratacionModel> MapingIEnumerableEntitiesToModel(IEnumerable<SubContratacion> entidad) {
            IEnumerable<SubContratacionModel> p = null;
            try
            {
                var configurationMapper = new MapperConfiguration(cfg => cfg.CreateMap<SubContratacion, SubContratacionModel>());
                IMapper iMapper = configurationMapper.CreateMapper();
                // Returns null, not an empty sequence, when mapping throws.
                p = iMapper.Map<IEnumerable<SubContratacionModel>>(entidad);
            }
            catch (Exception x)
            {
                LoggerService.LogError("Error en mapear SubContratacion | " + x.Message);

            }
            return p;
        }
    }
}
