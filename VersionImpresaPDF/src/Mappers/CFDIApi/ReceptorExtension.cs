/*
 * Turns a CFDI.src.EmpresaFiscal node into a Receptores entity or a ReceptorModel, and converts
 * between the two with AutoMapper. The entity overload tags the record with a UUID and a
 * Procedencia code and substitutes empty strings for absent optional fields. The model overload
 * does the same substitution but also tolerates a null node. The AutoMapper methods build a
 * configuration per call and return null when mapping fails.
 */
using System;
using System.Collections.Generic;
using AutoMapper;
using Common.Loggin;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model;


namespace VersionImpresaPDF.src.Mappers.CFDIApi
{
    public class ReceptorExtension
    {
        /// <summary>
        /// The node and getRFC() are dereferenced without null checks; if either is null the
        /// exception is logged and an empty Receptores is returned with no fields set.
        /// </summary>
        public static Receptores MapingCFDIToModel(CFDI.src.EmpresaFiscal receptorCFDI,TipoProcedencia TipoProcedencia, string uuid)
        {
            Receptores newReceptor = new Receptores();
            try
            {
                newReceptor.RFC = receptorCFDI.getRFC().getRFC();
                newReceptor.Nombre = receptorCFDI.getNombre();
                // Absent residency, CFDI use, fiscal address and regime become "" rather than
                // null; from the fiscal address only the postal code is kept.
                newReceptor.ResidenciaFiscal = receptorCFDI.getResidenciaFiscal() == null ? "" : receptorCFDI.getResidenciaFiscal().getResidenciaFiscal();
                newReceptor.UsoCFDI = receptorCFDI.getUsoCFDI() == null ? "" : receptorCFDI.getUsoCFDI();
                newReceptor.DomicilioFiscalReceptor = receptorCFDI.getDomicilioFiscal() == null ? "" : receptorCFDI.getDomicilioFiscal().getCodigoPostal();
                newReceptor.RegimenFiscalReceptor = receptorCFDI.getRegimenFiscal() == null ? "" : receptorCFDI.getRegimenFiscal();
                // Procedencia and UUID are set last, so they are missing too whenever an earlier
                // getter throws.
                newReceptor.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                newReceptor.UUID = uuid;
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Receptor | " + ex.Message);
            }

            return newReceptor;
        }
        /// <summary>
        /// Every access goes through ?., so a null receptorCFDI does not throw. Worked case: with a
        /// null node, RFC, Nombre and the last three fields are null, while ResidenciaFiscal,
        /// UsoCFDI, DomicilioFiscalReceptor and RegimenFiscalReceptor are "" because each != null
        /// test is false.
        /// </summary>
        public static ReceptorModel MapingCFDIToModel(CFDI.src.EmpresaFiscal receptorCFDI)
        {
            ReceptorModel newReceptor = new ReceptorModel();
            try
            {
                newReceptor.RFC = receptorCFDI?.getRFC()?.getRFC();
                newReceptor.Nombre = receptorCFDI?.getNombre();
                newReceptor.ResidenciaFiscal = receptorCFDI?.getResidenciaFiscal() != null ? receptorCFDI?.getResidenciaFiscal()?.getResidenciaFiscal() : "";
                newReceptor.UsoCFDI = receptorCFDI?.getUsoCFDI()!=null ? receptorCFDI?.getUsoCFDI() : "";
                newReceptor.DomicilioFiscalReceptor = receptorCFDI?.getDomicilioFiscal() != null ? receptorCFDI?.getDomicilioFiscal()?.getCodigoPostal() : "";
                newReceptor.RegimenFiscalReceptor = receptorCFDI?.getRegimenFiscal() != null ? receptorCFDI?.getRegimenFiscal() : "";
                // Nationality, CURP and tax registration number are set only here, not on the
                // stored entity.
                newReceptor.NacionalidadR = receptorCFDI?.getNacionalidad();
                newReceptor.CurpR = receptorCFDI?.getCurp();
                newReceptor.NumeroRegistroTributario = receptorCFDI?.getNumeroRegistroTributario();
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Receptor | " + ex.Message);
            }

            return newReceptor;
        }

        public static Receptores MapingModelToEntities(ReceptorModel receptorModel)
        {
            // Starts null, so unlike the empty-object default in the payment mappers, a failed
            // mapping here returns null.
            Receptores receptores = null;
            try
            {
                var config = new MapperConfiguration(cfg => {
                    cfg.CreateMap<ReceptorModel, Receptores>();
                });

               var mapper = config.CreateMapper();
               receptores =
                    mapper.Map<ReceptorModel, Receptores>(receptorModel);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Receptor | " + e.Message);
            }
            return receptores;
        }
        public static ReceptorModel MapingEntitiesToModel(Receptores receptor)
        {
            // Reverse of MapingModelToEntities with the same null-on-failure rule; properties are
            // matched by name.
            ReceptorModel receptorModel = null;
            try
            {
                var config = new MapperConfiguration(cfg => {
                    cfg.CreateMap< Receptores,ReceptorModel>();
                });

                var mapper = config.CreateMapper();
                receptorModel =
                    mapper.Map<Receptores, ReceptorModel>(receptor);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Receptor | " + e.Message);
            }
            return receptorModel;
        }
        public static IEnumerable<ReceptorModel> MapingIEnumerableEntitiesToModel(IEnumerable<Receptores> receptor)
        {
            // Each element goes through the single Receptores-to-ReceptorModel map; a failure
            // returns null.
            IEnumerable<ReceptorModel> receptorModel = null;
            try
            {
                var config = new MapperConfiguration(cfg => {
                    cfg.CreateMap<Receptores, ReceptorModel>();
                });

                var mapper = config.CreateMapper();
                receptorModel =
                    mapper.Map<IEnumerable<ReceptorModel>>(receptor);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Receptor | " + e.Message);
            }
            return receptorModel;
        }
    }
}
