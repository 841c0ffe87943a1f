/*
 * Converts the root payroll node of a CFDI into a storage entity or a plain model, and maps
 * between that model and the entity with AutoMapper, singly or as a sequence. The three pay dates
 * are read through a nested payment-date node. The entity overload also stamps the UUID, the
 * origin code and the payroll key that child rows such as incapacities and other payments carry.
 * Each method logs and swallows exceptions, returning a default or partly filled object, or null
 * for the sequence mapper.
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
using Nomina = AccesoDatos.Entities.Nomina.Nomina12.Nomina;

namespace VersionImpresaPDF.src.Mappers.CFDIApi.Nomina12
{
    public class NominaExtension
    {

        /// <summary>
        /// Argument order is node, uuid, origin, payroll key. The two strings sit on either side of
        /// the enum, so swapping them would not compile. If getPFechaPago() returns null, the first
        /// date line throws. Version and TipoNomina remain set, while the dates, the totals and all
        /// three keys stay at their defaults, and that object is returned.
        /// </summary>
        public static Nomina MapingCFDIToModel(NominaComprobante nominaCFDI, String uuid, TipoProcedencia TipoProcedencia, String IdGuidNomina)
        {

            Nomina nomina = new Nomina();

            try
            {
                nomina.Version = nominaCFDI.getVersion();
                nomina.TipoNomina = nominaCFDI.getTipoNomina();
                // getPFechaPago() is called for each of the three dates. All of them must come
                // from the same nested node for the period to be consistent.
                nomina.FechaPago = nominaCFDI.getPFechaPago().getFecha();
                nomina.FechaInicialPago = nominaCFDI.getPFechaPago().getFechaInicial();
                nomina.FechaFinalPago = nominaCFDI.getPFechaPago().getFechaFinal();
                // The paid-days count is stored as text through Convert.ToString, so 15 becomes
                // "15".
                nomina.NumeroDiasPagados = Convert.ToString(nominaCFDI.getNumeroDiasPagados());
                nomina.TotalPercepciones = nominaCFDI.getTotalPercepciones();
                nomina.TotalDeducciones = nominaCFDI.getTotalDeducciones();
                nomina.TotalOtrosPagos = nominaCFDI.getTotalOtrosPagos();
                // The origin enum becomes its string code before it is stored.
                nomina.Procedencia = PE.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                nomina.UUID = uuid;
                nomina.IdGuidNomina = IdGuidNomina;
            }
            catch (Exception ex)
            {

                LoggerService.LogError("Error en mapear los datos de Nomina V12 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return nomina;

        }

        /// <summary>
        /// Copies the same nine value fields as the entity overload but leaves out the UUID, the
        /// origin and the payroll key.
        /// </summary>
        public static NominaModel MapingCFDIToModel(NominaComprobante nominaCFDI)
        {

            NominaModel nomina = new NominaModel();

            try
            {
                nomina.Version = nominaCFDI.getVersion();
                nomina.TipoNomina = nominaCFDI.getTipoNomina();
                nomina.FechaPago = nominaCFDI.getPFechaPago().getFecha();
                nomina.FechaInicialPago = nominaCFDI.getPFechaPago().getFechaInicial();
                nomina.FechaFinalPago = nominaCFDI.getPFechaPago().getFechaFinal();
                nomina.NumeroDiasPagados = Convert.ToString(nominaCFDI.getNumeroDiasPagados());
                nomina.TotalPercepciones = nominaCFDI.getTotalPercepciones();
                nomina.TotalDeducciones = nominaCFDI.getTotalDeducciones();
                nomina.TotalOtrosPagos = nominaCFDI.getTotalOtrosPagos();
            }
            catch (Exception ex)
            {

                LoggerService.LogError("Error en mapear los datos de Nomina V12 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return nomina;

        }



        #region Conversion Model -> Entities -> Model

        /// <summary>
        /// A new MapperConfiguration is created for every call, and properties are matched by name.
        /// If mapping throws, the caller receives the empty entity built above.
        /// </summary>
        public static Nomina MapingModelToEntities(NominaModel model)
        {
            Nomina nomina = new Nomina();

            try
            {
                var config = new MapperConfiguration(cfg => {
                    cfg.CreateMap<NominaModel, Nomina>();
                });

                IMapper iMapper = config.CreateMapper();

                nomina = iMapper.Map<NominaModel, Nomina>(model);

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Nomina | " + ex.Message, TipoLog.LOG_INFO);
            }

            return nomina;
        }

        /// <summary>
        /// Entity-to-model counterpart. A mapping error yields a new, empty model, not null.
        /// </summary>
        public static NominaModel MapingEntitiesToModel(Nomina entidad)
        {
            NominaModel nomina = new NominaModel();

            try
            {

                var config = new MapperConfiguration(cfg =>
                    {
                        cfg.CreateMap<Nomina, NominaModel>();
                    });

                IMapper iMapper = config.CreateMapper();

                nomina = iMapper.Map<Nomina, NominaModel>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Nomina | " + ex.Message, TipoLog.LOG_INFO);
            }

            return nomina;
        }

        /// <summary>
        /// Unlike the single mappers, this returns null after a logged failure, so callers must
        /// check for null before iterating.
        /// </summary>
        public static IEnumerable<NominaModel> MapingIEnumerableEntitiesToModel(IEnumerable<Nomina> entidad)
        {
            IEnumerable<NominaModel> facturaModel = null;
            
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<Nomina, NominaModel>();
                });

                IMapper iMapper = config.CreateMapper();

                facturaModel = iMapper.Map<IEnumerable<NominaModel>>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Nomina | " + ex.Message, TipoLog.LOG_INFO);
            }

            return facturaModel;
        }


        #endregion
    }
}
