/*
 * Maps the payroll 1.1 complement between the parsed CFDI object, the Nomina entity and
 * NominaModel. The two MapingCFDIToModel overloads read the same issuer, receptor, payment-date
 * and salary getters. Only the entity overload adds origin, invoice UUID and the record's GUID,
 * and only it rethrows after logging. That GUID, IdGuidNomina, is the value PercepcionesExtension
 * stores as IdGuidNomina to place perception totals under this payroll. The remaining three
 * methods convert between entity and model with AutoMapper, matching properties by name, and they
 * log errors without rethrowing.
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
    /// <summary>
    /// Static mappers for the payroll 1.1 complement. Every method logs any exception and returns
    /// whatever was built so far, except the mapper to the stored entity, which passes it on.
    /// </summary>
    public class NominaExtension
    {
        /// <summary>
        /// Builds the storage entity from the parsed complement and stamps it with origin, invoice
        /// UUID and the parent GUID. A null part midway is logged and passed on to the caller, so
        /// no entity without origin or UUID is returned.
        /// </summary>
        public static Nomina MapingCFDIToModel(CFDI.src.Complementos.Nomina.NominaComprobante nominaComprobante,TipoProcedencia TipoProcedencia, string uuid, string IdGuidRelacionadon)
        {
            // Created before the try; when any getter throws, the error is logged and rethrown.
            Nomina NominaModel = new Nomina();
            try
            {
                NominaModel.IdGuidNomina = IdGuidRelacionadon;
                NominaModel.Version = nominaComprobante.getVersion();
                // The issuer and receptor objects are dereferenced with no null check, so a
                // complement that lacks either one throws here and reaches the catch.
                NominaModel.RegistroPatronal = nominaComprobante.getEmisor().getRegistroPatronal();
                NominaModel.NumeroEmpleado = nominaComprobante.getReceptor().getNumeroEmpleado();
                // Throws if the receptor has no CURP object; the catch logs and rethrows it.
                NominaModel.CURP = nominaComprobante.getReceptor().getCurp().getCurp();
                NominaModel.TipoRegimen = nominaComprobante.getReceptor().getContrato()?.getTipoRegimen();
                NominaModel.NumeroSeguridadSocial = nominaComprobante.getReceptor().getNumeroSeguroSocial();
                // The pay date and the start and end of the paid period all come from one
                // payment-date object, which has no null check, so if it is missing these reads
                // throw.
                NominaModel.FechaPago = nominaComprobante.getPFechaPago().getFecha();
                NominaModel.FechaInicialPago = nominaComprobante.getPFechaPago().getFechaInicial();
                NominaModel.FechaFinalPago = nominaComprobante.getPFechaPago().getFechaFinal();
                // A count of zero or less becomes an empty string rather than "0". For example, 15
                // days is stored as "15", while 0 days is stored as "".
                NominaModel.NumeroDiasPagados = nominaComprobante.getNumeroDiasPagados() > 0 ? nominaComprobante.getNumeroDiasPagados().ToString() : "";
                NominaModel.Departamento = nominaComprobante.getReceptor().getDepartamento();
                NominaModel.Clabe = nominaComprobante.getClabe();
                NominaModel.Banco = nominaComprobante.getReceptor().getPagoSalario()?.getBanco();
                // The contract, job-position and salary-payment groups are read with
                // null-conditional access, so a missing group leaves only its own fields empty.
                NominaModel.FechaInicialRelacionLaboral = nominaComprobante.getReceptor()?.getContrato()?.getFechaInicioRelacionLaboral();
                NominaModel.Antiguedad = nominaComprobante.getReceptor().getAntiguidad();
                NominaModel.Puesto = nominaComprobante.getReceptor().getActividadPuesto()?.getPuesto();
                NominaModel.TipoContracto = nominaComprobante.getReceptor().getContrato()?.getTipoContrato();
                NominaModel.TipoJornada = nominaComprobante.getReceptor().getTipoJornada();
                NominaModel.PeriodicidadPago = nominaComprobante.getReceptor().getPagoSalario()?.getPeriodicidadPago();
                // When the salary-payment group is absent, both salary amounts are stored as 0, so
                // a stored 0 does not show whether the group was present.
                NominaModel.SalarioBaseCoutaAportacion = nominaComprobante.getReceptor().getPagoSalario()?.getSalarioBaseCoutaAportaciones() ?? 0;
                NominaModel.RiesgoPuesto = nominaComprobante.getReceptor().getActividadPuesto()?.getRiesgoPuesto();
                NominaModel.SalarioDiarioIntegreso = nominaComprobante.getReceptor().getPagoSalario()?.getSalarioDiarioIntegredo() ?? 0;
                NominaModel.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                NominaModel.UUID = uuid;
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Nómina 1.1 | " + ex.Message, TipoLog.LOG_INFO);
                // A bare throw keeps the original stack trace, so the caller sees which getter
                // failed rather than this catch block.
                throw;
            }
            return NominaModel;
        }
        /// <summary>
        /// Fills the same fields as the entity overload except origin, UUID and GUID, but it logs
        /// errors and does not rethrow them. For example, a receptor with no CURP object leaves
        /// Version, RegistroPatronal and NumeroEmpleado set and every later field at its default,
        /// and that partial model is returned.
        /// </summary>
        public static NominaModel MapingCFDIToModel(CFDI.src.Complementos.Nomina.NominaComprobante nominaComprobante)
        {
            NominaModel NominaModel = new NominaModel();
            try
            {
                NominaModel.Version = nominaComprobante.getVersion();
                NominaModel.RegistroPatronal = nominaComprobante.getEmisor().getRegistroPatronal();
                NominaModel.NumeroEmpleado = nominaComprobante.getReceptor().getNumeroEmpleado();
                NominaModel.CURP = nominaComprobante.getReceptor().getCurp().getCurp();
                NominaModel.TipoRegimen = nominaComprobante.getReceptor().getContrato()?.getTipoRegimen();
                NominaModel.NumeroSeguridadSocial = nominaComprobante.getReceptor().getNumeroSeguroSocial();
                NominaModel.FechaPago = nominaComprobante.getPFechaPago().getFecha();
                NominaModel.FechaInicialPago = nominaComprobante.getPFechaPago().getFechaInicial();
                NominaModel.FechaFinalPago = nominaComprobante.getPFechaPago().getFechaFinal();
                NominaModel.NumeroDiasPagados = nominaComprobante.getNumeroDiasPagados() > 0 ? nominaComprobante.getNumeroDiasPagados().ToString() : "";
                NominaModel.Departamento = nominaComprobante.getReceptor().getDepartamento();
                NominaModel.Clabe = nominaComprobante.getClabe();
                NominaModel.Banco = nominaComprobante.getReceptor().getPagoSalario()?.getBanco();
                NominaModel.FechaInicialRelacionLaboral = nominaComprobante.getReceptor()?.getContrato()?.getFechaInicioRelacionLaboral();
                NominaModel.Antiguedad = nominaComprobante.getReceptor().getAntiguidad();
                NominaModel.Puesto = nominaComprobante.getReceptor().getActividadPuesto()?.getPuesto();
                NominaModel.TipoContracto = nominaComprobante.getReceptor().getContrato()?.getTipoContrato();
                NominaModel.TipoJornada = nominaComprobante.getReceptor().getTipoJornada();
                NominaModel.PeriodicidadPago = nominaComprobante.getReceptor().getPagoSalario()?.getPeriodicidadPago();
                NominaModel.SalarioBaseCoutaAportacion = nominaComprobante.getReceptor().getPagoSalario()?.getSalarioBaseCoutaAportaciones() ?? 0;
                NominaModel.RiesgoPuesto = nominaComprobante.getReceptor().getActividadPuesto()?.getRiesgoPuesto();
                NominaModel.SalarioDiarioIntegreso = nominaComprobante.getReceptor().getPagoSalario()?.getSalarioDiarioIntegredo() ?? 0;

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Nómina 1.1 | " + ex.Message, TipoLog.LOG_INFO);
            }
            return NominaModel;
        }
        /// <summary>
        /// AutoMapper rebuilds the entity from the model, using a configuration created on each
        /// call. On failure, the empty Nomina made before the try is returned.
        /// </summary>
        public static Nomina MapingModelToEntities(NominaModel nominaModel)
        {
            Nomina Nomina = new Nomina();
            try
            {

                IMapper iMapper = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<NominaModel, Nomina>();
                }).CreateMapper();

                Nomina = iMapper.Map<NominaModel, Nomina>(nominaModel);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Nomina 1.1 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return Nomina;
        }
        /// <summary>
        /// Performs the reverse of MapingModelToEntities. On failure the caller gets a blank
        /// NominaModel, not null.
        /// </summary>
        public static NominaModel MapingEntitiesToModel(Nomina nomina)
        {
            NominaModel NominaModel = new NominaModel();
            try
            {

                IMapper iMapper = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<Nomina, NominaModel>();
                }).CreateMapper();

                NominaModel = iMapper.Map<Nomina, NominaModel>(nomina);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Nomina 1.1 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return NominaModel;
        }

        /// <summary>
        /// Returns null when mapping throws. AutoMapper applies the element map from Nomina to
        /// NominaModel to each item of the sequence.
        /// </summary>
        public static IEnumerable<NominaModel> MapingIEnumerableEntitiesToModel(IEnumerable<Nomina> nomina)
        {
            IEnumerable<NominaModel> NominaModel = null;
            try
            {

                IMapper iMapper = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<Nomina, NominaModel>();
                }).CreateMapper();

                NominaModel = iMapper.Map<IEnumerable<NominaModel>>(nomina);

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Nómina 1.1 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return NominaModel;
        }
    }
}
