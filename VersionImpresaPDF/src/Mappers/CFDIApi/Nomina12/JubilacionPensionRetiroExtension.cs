/*
 * Converts the retirement and pension node of a CFDI payroll complement into a storage entity or a
 * plain model, and maps between that model and the entity with AutoMapper. The two income amounts
 * come from a nested income node, not from the pension node itself. The entity overload also
 * records the UUID, the origin code and the key of the parent perceptions row, not a payroll key.
 * Every method logs any exception and returns what it has: a default or partly filled object, or
 * null for the sequence mapper.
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
using JubilacionPensionRetiro = AccesoDatos.Entities.Nomina.Nomina12.JubilacionPensionRetiro;
using JubilacionPensionRetiroCFDI = CFDI.src.Complementos.Nomina.JubilacionPensionRetiro;

namespace VersionImpresaPDF.src.Mappers.CFDIApi.Nomina12
{
    public class JubilacionPensionRetiroExtension
    {

        /// <summary>
        /// Fields are assigned in order inside one try block. If getIngresos() returns null, the
        /// call on it throws NullReferenceException: TotalUnaExhibicion, TotalParcialidad and
        /// MontoDiario are already set, but both incomes, Procedencia, UUID and IdGuidPercepciones
        /// stay at their defaults. The caller still gets the object.
        /// </summary>
        public static JubilacionPensionRetiro MapingCFDIToModel(JubilacionPensionRetiroCFDI jubilacionPensionCFDI, String uuid, TipoProcedencia TipoProcedencia, String IdGuidPercepciones)
        {

            JubilacionPensionRetiro jubilacionPensionModel = new JubilacionPensionRetiro();

            try
            {

                jubilacionPensionModel.TotalUnaExhibicion = jubilacionPensionCFDI.getTotalUnaExhibicion();
                jubilacionPensionModel.TotalParcialidad = jubilacionPensionCFDI.getTotalParcialidad();
                jubilacionPensionModel.MontoDiario = jubilacionPensionCFDI.getMontoDiario();
                // getIngresos() is called once for each income field, so both values come from the
                // same nested node.
                jubilacionPensionModel.IngresoAcomulable = jubilacionPensionCFDI.getIngresos().getIngresosAcomulable();
                jubilacionPensionModel.IngresoNoAcomulable = jubilacionPensionCFDI.getIngresos().getIngresosNoAcomulable();
                // The origin is stored as the string form that
                // PE.parceTipoProcedenciaToStringnumero returns.
                jubilacionPensionModel.Procedencia = PE.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                jubilacionPensionModel.UUID = uuid;
                jubilacionPensionModel.IdGuidPercepciones = IdGuidPercepciones;
            }
            catch (Exception ex)
            {

                LoggerService.LogError("Error en mapear los datos de JubilacionPensionRetiro V12 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return jubilacionPensionModel;

        }

        /// <summary>
        /// Same five value fields as the entity overload, with no UUID, origin or parent key. It
        /// fails the same way when the income node is null.
        /// </summary>
        public static JubilacionPensionRetiroModel MapingCFDIToModel(JubilacionPensionRetiroCFDI jubilacionPensionCFDI)
        {

            JubilacionPensionRetiroModel jubilacionPensionModel = new JubilacionPensionRetiroModel();

            try
            {

                jubilacionPensionModel.TotalUnaExhibicion = jubilacionPensionCFDI.getTotalUnaExhibicion();
                jubilacionPensionModel.TotalParcialidad = jubilacionPensionCFDI.getTotalParcialidad();
                jubilacionPensionModel.MontoDiario = jubilacionPensionCFDI.getMontoDiario();
                jubilacionPensionModel.IngresoAcomulable = jubilacionPensionCFDI.getIngresos().getIngresosAcomulable();
                jubilacionPensionModel.IngresoNoAcomulable = jubilacionPensionCFDI.getIngresos().getIngresosNoAcomulable();
            }
            catch (Exception ex)
            {

                LoggerService.LogError("Error en mapear los datos de JubilacionPensionRetiro V12 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return jubilacionPensionModel;

        }



        #region Conversion Model -> Entities -> Model

        /// <summary>
        /// Builds a fresh AutoMapper configuration on each call and copies the properties whose
        /// names match. The default entity is returned only when mapping throws.
        /// </summary>
        public static JubilacionPensionRetiro MapingModelToEntities(JubilacionPensionRetiroModel model)
        {

            JubilacionPensionRetiro Entidad = new JubilacionPensionRetiro();

            try
            {

                var config = new MapperConfiguration(cfg => {
                    cfg.CreateMap<JubilacionPensionRetiroModel, JubilacionPensionRetiro>();
                });

                IMapper iMapper = config.CreateMapper();

                Entidad = iMapper.Map<JubilacionPensionRetiroModel, JubilacionPensionRetiro>(model);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear PagoDocumentoRelacionado | " + ex.Message, TipoLog.LOG_INFO);
            }

            return Entidad;
        }

        /// <summary>
        /// Reverse of the model-to-entity mapping, with a per-call configuration. If mapping
        /// throws, the result is a new, empty model.
        /// </summary>
        public static JubilacionPensionRetiroModel MapingEntitiesToModel(JubilacionPensionRetiro entidad)
        {
            JubilacionPensionRetiroModel model = new JubilacionPensionRetiroModel();

            try
            {

                var config = new MapperConfiguration(cfg =>
                    {
                        cfg.CreateMap<JubilacionPensionRetiro, JubilacionPensionRetiroModel>();
                    });

                IMapper iMapper = config.CreateMapper();

                model = iMapper.Map<JubilacionPensionRetiro, JubilacionPensionRetiroModel>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear JubilacionPensionRetiro | " + ex.Message, TipoLog.LOG_INFO);
            }

            return model;
        }

        /// <summary>
        /// Returns null, not an empty sequence, when configuration or mapping throws. Callers must
        /// test for null before enumerating.
        /// </summary>
        public static IEnumerable<JubilacionPensionRetiroModel> MapingIEnumerableEntitiesToModel(IEnumerable<JubilacionPensionRetiro> entidad)
        {
            IEnumerable<JubilacionPensionRetiroModel> model = null;
            
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<JubilacionPensionRetiro, JubilacionPensionRetiroModel>();
                });

                IMapper iMapper = config.CreateMapper();

                model = iMapper.Map<IEnumerable<JubilacionPensionRetiroModel>>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear JubilacionPensionRetiro | " + ex.Message, TipoLog.LOG_INFO);
            }

            return model;
        }


        #endregion

    }
}
