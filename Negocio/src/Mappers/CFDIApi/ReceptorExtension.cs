/*
 * Maps receptor (recipient) data between the parsed CFDI.src.EmpresaFiscal, the Receptores entity
 * and ReceptorModel. The CFDI overloads read the taxpayer fields and replace missing optional
 * values with empty strings. The entity overload also adds the payroll nationality and CURP,
 * provenance and the linking keys. The entity/model paths use a per-call AutoMapper configuration
 * that matches by property name. All methods log errors instead of throwing, and the entity/model
 * ones return null on failure.
 */
using AutoMapper;
using Common.Loggin;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model;
using System;
using System.Collections.Generic;

namespace Negocio.src.Mappers.CFDIApi
{
    public static class ReceptorExtension
    {

        /// <summary>
        /// Produces the storable Receptores row for one document, keyed by uuid and
        /// idGuidComprobante.
        /// </summary>
        public static Receptores MapingCFDIToModel(this CFDI.src.EmpresaFiscal receptorCFDI, TipoProcedencia TipoProcedencia, string uuid, string idGuidComprobante)
        {
            Receptores RC = new Receptores();
            try
            {

                // getRFC() is dereferenced with no null check, unlike the fields below. Because
                // RFC is assigned first, a throw here leaves every field of RC unset.
                RC.RFC = receptorCFDI.getRFC().getRFC();
                RC.Nombre = receptorCFDI.getNombre();
                // Each optional attribute falls back to "", so these columns hold empty strings
                // instead of null. For example, a receptor with no DomicilioFiscal gets
                // DomicilioFiscalReceptor = "".
                RC.ResidenciaFiscal = receptorCFDI.getResidenciaFiscal() == null ? "" : receptorCFDI.getResidenciaFiscal().getResidenciaFiscal();
                RC.UsoCFDI = receptorCFDI.getUsoCFDI() == null ? "" : receptorCFDI.getUsoCFDI();
                RC.DomicilioFiscalReceptor = receptorCFDI.getDomicilioFiscal() == null ? "" : receptorCFDI.getDomicilioFiscal().getCodigoPostal();
                RC.RegimenFiscalReceptor = receptorCFDI.getRegimenFiscal() == null ? "" : receptorCFDI.getRegimenFiscal();

                //Nomina 1.2
                RC.NacionalidadR = receptorCFDI.getNacionalidad() == null ? "" : receptorCFDI.getNacionalidad();
                RC.CurpR = receptorCFDI.getCurp() == null ? "" : receptorCFDI.getCurp();

                // Provenance and keys are set after the payroll fields, so an exception in any
                // earlier getter leaves them unset as well.
                RC.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                RC.UUID = uuid;
                RC.IdGuidComprobante = idGuidComprobante;
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Receptor | " + e.Message);
            }
            return RC;
        }
        /// <summary>
        /// The model overload fills only the six taxpayer fields; NacionalidadR, CurpR, provenance
        /// and keys are not mapped.
        /// </summary>
        public static ReceptorModel MapingCFDIToModel(this CFDI.src.EmpresaFiscal receptorCFDI)
        {
            ReceptorModel RC = new ReceptorModel();
            try
            {
                //EmpresaFiscal
                RC.RFC = receptorCFDI.getRFC().getRFC();
                RC.Nombre = receptorCFDI.getNombre();
                RC.ResidenciaFiscal = receptorCFDI.getResidenciaFiscal() == null ? "" : receptorCFDI.getResidenciaFiscal().getResidenciaFiscal();
                RC.UsoCFDI = receptorCFDI.getUsoCFDI() == null ? "" : receptorCFDI.getUsoCFDI();
                RC.DomicilioFiscalReceptor = receptorCFDI.getDomicilioFiscal() == null ? "" : receptorCFDI.getDomicilioFiscal().getCodigoPostal();
                RC.RegimenFiscalReceptor = receptorCFDI.getRegimenFiscal() == null ? "" : receptorCFDI.getRegimenFiscal();                
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Receptor | " + e.Message);
            }
            return RC;
        }

        /// <summary>
        /// Starts as null, so both a failed mapping and a null input give null to the caller.
        /// </summary>
        public static Receptores MapingModelToEntities(this ReceptorModel receptorModel)
        {
            Receptores receptor = null;
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<ReceptorModel, Receptores>();
                });

                IMapper mapreceptor = config.CreateMapper();
                receptor = mapreceptor.Map<ReceptorModel, Receptores>(receptorModel);

            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Receptor | " + e.Message);
            }
            return receptor;
        }

        public static ReceptorModel MapingEntitiesToModel(this Receptores receptor)
        {
            ReceptorModel receptorModel = null;
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<Receptores, ReceptorModel>();
                });



                IMapper mapreceptor = config.CreateMapper();
                receptorModel = mapreceptor.Map<Receptores, ReceptorModel>(receptor);

            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Receptor | " + e.Message);
            }
            return receptorModel;
        }

        public static IEnumerable<ReceptorModel> MapingIEnumerableEntitiesToModel(this IEnumerable<Receptores> receptor)
        {
            IEnumerable<ReceptorModel> receptorModel = null;
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<Receptores, ReceptorModel>();
                });
                IMapper mapreceptor = config.CreateMapper();
                // Each Receptores item is mapped through the single Receptores map. The method
                // returns null if this throws.
                receptorModel = mapreceptor.Map<IEnumerable<ReceptorModel>>(receptor);
                receptor = null;
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Receptor | " + e.Message);
            }
            return receptorModel;
        }
    }
}
