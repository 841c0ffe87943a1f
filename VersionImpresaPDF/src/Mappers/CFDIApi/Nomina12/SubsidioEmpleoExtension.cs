/*
 * Converts the employment subsidy amount between the parsed CFDI SubsidioEmpleo node, the
 * SubsidioAlEmpleo entity and the SubsidioAlEmpleoModel. The entity overload adds the UUID, origin
 * and the key of the other-payment it belongs to. AutoMapper converts entity and model both ways,
 * singly or as a sequence. Every method logs exceptions and returns the partial or default result.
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
    public class SubsidioEmpleoExtension {
        /// <summary>
        /// The parameter IdGuiOtroPago is stored as IdGuidOtroPago, linking the subsidy to an
        /// other-payment rather than to a perception.
        /// </summary>
        public static SubsidioAlEmpleo MapingCFDIToModel(CFDI.src.Complementos.Nomina.SubsidioEmpleo subsidioCFDI, string UUID, TipoProcedencia TipoProcedencia, string IdGuiOtroPago) {
            SubsidioAlEmpleo model = new SubsidioAlEmpleo();
            try
            {
                // This is the first assignment, so if getSubsidioCausado throws, no field, key or
                // UUID is set.
                model.SubsidioCausado = subsidioCFDI.getSubsidioCausado();
                model.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                model.UUID = UUID;
                model.IdGuidOtroPago = IdGuiOtroPago;
            }
            catch (Exception x)
            {
                LoggerService.LogError("Error en mapear los datos de SubsidioAlEmpleo V12 | " + x.Message);
            }

            return model;
        }

        /// <summary>
        /// Copies only SubsidioCausado, with no origin or keys.
        /// </summary>
        public static SubsidioAlEmpleoModel MapingCFDIToModel(CFDI.src.Complementos.Nomina.SubsidioEmpleo subsidioCFDI) {
            SubsidioAlEmpleoModel modelo = new SubsidioAlEmpleoModel();

            try
            {
                modelo.SubsidioCausado = subsidioCFDI.getSubsidioCausado();
            }
            catch (Exception x)
            {
                LoggerService.LogError("Error en mapear los datos de SubsidioAlEmpleo V12 | " + x.Message);

            }

            return modelo;
        }

        public static SubsidioAlEmpleo MapingModelToEntities(SubsidioAlEmpleoModel model) {
            SubsidioAlEmpleo p = new SubsidioAlEmpleo();
            try
            {
                // The configuration is created on every call, and only same-named properties are
                // copied.
                var configurationMapper = new MapperConfiguration(cfg => cfg.CreateMap<SubsidioAlEmpleoModel, SubsidioAlEmpleo>());
                IMapper iMapper = configurationMapper.CreateMapper();
                p = iMapper.Map<SubsidioAlEmpleoModel, SubsidioAlEmpleo>(model);
            }
            catch (Exception x)
            {
                LoggerService.LogError("Error en mapear SubsidioAlEmpleo | " + x.Message);

            }

            return p;
        }

        public static SubsidioAlEmpleoModel MapingEntitiesToModel(SubsidioAlEmpleo entidad) {
            SubsidioAlEmpleoModel p = new SubsidioAlEmpleoModel();
            try
            {
                var configurationMapper = new MapperConfiguration(cfg => cfg.CreateMap<SubsidioAlEmpleo, SubsidioAlEmpleoModel>());
                IMapper iMapper = configurationMapper.CreateMapper();
                // If mapping throws, the empty model built above is returned.
                p = iMapper.Map<SubsidioAlEmpleo, SubsidioAlEmpleoModel>(entidad);
            }
            catch (Exception x)
            {
                LoggerService.LogError("Error en mapear SubsidioAlEmpleo | " + x.Message);

            }

            return p;
        }

        public static IEnumerable<SubsidioAlEmpleoModel> MapingIEnumerableEntitiesToModel(IEnumerable<SubsidioAlEmpleo> entidad) {
            IEnumerable<SubsidioAlEmpleoModel> p = null;
            try
            {
                var configurationMapper = new MapperConfiguration(cfg => cfg.CreateMap<SubsidioAlEmpleo, SubsidioAlEmpleoModel>());
                IMapper iMapper = configurationMapper.CreateMapper();
                // The sequence is mapped with the element map above, and null is returned on
                // failure.
                p = iMapper.Map<IEnumerable<SubsidioAlEmpleoModel>>(entidad);
            }
            catch (Exception x)
            {
                LoggerService.LogError("Error en mapear SubsidioAlEmpleo | " + x.Message);

            }

            return p;
        }
    }
}
