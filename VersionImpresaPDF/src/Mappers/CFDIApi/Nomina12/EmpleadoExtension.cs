/*
 * Converts the employee (receptor) node of a 1.2 payroll between the CFDI Empleado object,
 * EmpleadoModel and the Empleado database entity. The CFDI overloads read the flat fields directly
 * from the employee and read the rest from three optional groups: contract, job position and
 * salary payment. A missing group yields null for its reference fields and 0 for the two salary
 * amounts. The entity overload also stores the caller's UUID, origin code, payroll id and employee
 * id. Model and entity conversions go through AutoMapper, and every method logs and swallows
 * exceptions, returning an object or null.
 */
using System;
using System.Collections.Generic;

namespace VersionImpresaPDF.src.Mappers.CFDIApi.Nomina12
{
    /// <summary>
    /// Static methods only; no fields, so no state passes between calls.
    /// </summary>
    public class EmpleadoExtension
    {
        /// <summary>
        /// Mapea una clase externa de tipo Empleado de la api al modelo para guardar en base de datos
        /// </summary>
        /// <param name="empleadoCFDI"></param>
        /// <returns></returns>
        public static AccesoDatos.Entities.Nomina.Nomina12.Empleado MapingCFDIToModel(CFDI.src.Complementos.Nomina.Empleado empleadoCFDI,
            String uuid, String IdGuidNomina,Common.src.Enum.TipoProcedencia TipoProcedencia,String IdGuidEmpleado)
        {
            // Built before the try so it can be returned after a failure. Fields set before the
            // exception keep their values.
            AccesoDatos.Entities.Nomina.Nomina12.Empleado empleado = new AccesoDatos.Entities.Nomina.Nomina12.Empleado();
            try
            {
                // The CURP group is dereferenced without a null check. If getCurp() returns null,
                // this first assignment throws, so the catch returns an entity with every field
                // still at its default.
                empleado.CURP = empleadoCFDI.getCurp().getCurp();
                empleado.NumeroSeguridadSocial = empleadoCFDI.getNumeroSeguroSocial();
                // Contract reads are null-guarded. If there is no contract, the start date becomes
                // null and the other contract fields keep their defaults.
                empleado.FechaInicioRelacionLaboral = empleadoCFDI.getContrato()?.getFechaInicioRelacionLaboral() ;
                // Seniority, union flag and workday type are read straight from the employee, not
                // from the contract group.
                empleado.Antiguedad = empleadoCFDI.getAntiguidad();
                empleado.TipoContracto = empleadoCFDI.getContrato()?.getTipoContrato();
                empleado.Sindicalizado = empleadoCFDI.getSindicalizado();
                empleado.TipoJornada = empleadoCFDI.getTipoJornada();
                empleado.TipoRegimen = empleadoCFDI.getContrato()?.getTipoRegimen();
                empleado.NumeroEmpleado = empleadoCFDI.getNumeroEmpleado();
                empleado.Departamento = empleadoCFDI.getDepartamento();
                // The job-position and salary-payment groups are read only when present. A
                // missing group leaves its own fields at their defaults.
                empleado.Puesto = empleadoCFDI.getActividadPuesto()?.getPuesto();
                empleado.RiesgoPuesto = empleadoCFDI.getActividadPuesto()?.getRiesgoPuesto();
                empleado.PeriodicidadPago = empleadoCFDI.getPagoSalario()?.getPeriodicidadPago();
                empleado.Banco = empleadoCFDI.getPagoSalario()?.getBanco();
                empleado.CuentaBancario = empleadoCFDI.getPagoSalario()?.getCuentaBancaria();
                // The salary getters are read through ?. and so may yield null. ?? 0 turns that
                // into 0, so with no payment group both salary fields are stored as 0 rather than
                // null.
                empleado.SalarioBaseCoutaAportacion = empleadoCFDI.getPagoSalario()?.getSalarioBaseCoutaAportaciones() ?? 0;
                empleado.SalarioDiarioIntegrado = empleadoCFDI.getPagoSalario()?.getSalarioDiarioIntegredo() ?? 0;
                // The state key is read from the employee itself, outside the optional groups.
                empleado.ClaveEntidadFederativa = empleadoCFDI.getClaveEntiedadFederativa();
                // These four values do not come from the CFDI. The caller supplies them, and the
                // origin is converted to its stored text by ParseTipoProcedencia.
                empleado.Procedencia = Common.src.Enum.ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                empleado.UUID = uuid;
                empleado.IdGuidNomina = IdGuidNomina;
                empleado.IdGuidEmpleado = IdGuidEmpleado;
            }
            catch (Exception ex)
            {
                // Logs only the message. The entity, complete or partial, is still returned below.
                Common.Loggin.LoggerService.LogError("Error en mapear los datos de Empleado V12 | " + ex.Message);
            }
            return empleado;
        }

        /// <summary>
        /// Mapea un CFDI a un Model
        /// </summary>
        /// <param name="empleadoCFDI"></param>
        /// <returns></returns>
        public static Common.src.Model.Nomina._1_2.EmpleadoModel MapingCFDIToModel(CFDI.src.Complementos.Nomina.Empleado empleadoCFDI)
        {
            // Pre-created so that a failure still returns an object, as in the entity overload.
            Common.src.Model.Nomina._1_2.EmpleadoModel empleado = new Common.src.Model.Nomina._1_2.EmpleadoModel();
            try
            {
                // Fields are assigned in the same order as the entity overload, and a missing group
                // leaves only its own fields at their defaults.
                empleado.CURP = empleadoCFDI.getCurp().getCurp();
                // The CURP read above has the same lack of a null guard, so a missing CURP group
                // leaves every model field at its default.
                empleado.NumeroSeguridadSocial = empleadoCFDI.getNumeroSeguroSocial();
                empleado.FechaInicioRelacionLaboral = empleadoCFDI.getContrato()?.getFechaInicioRelacionLaboral();
                empleado.Antiguedad = empleadoCFDI.getAntiguidad();
                empleado.TipoContracto = empleadoCFDI.getContrato()?.getTipoContrato();
                empleado.Sindicalizado = empleadoCFDI.getSindicalizado();
                empleado.TipoJornada = empleadoCFDI.getTipoJornada();
                empleado.TipoRegimen = empleadoCFDI.getContrato()?.getTipoRegimen();
                empleado.NumeroEmpleado = empleadoCFDI.getNumeroEmpleado();
                empleado.Departamento = empleadoCFDI.getDepartamento();
                empleado.Puesto = empleadoCFDI.getActividadPuesto()?.getPuesto();
                empleado.RiesgoPuesto = empleadoCFDI.getActividadPuesto()?.getRiesgoPuesto();
                empleado.PeriodicidadPago = empleadoCFDI.getPagoSalario()?.getPeriodicidadPago();
                empleado.Banco = empleadoCFDI.getPagoSalario()?.getBanco();
                empleado.CuentaBancario = empleadoCFDI.getPagoSalario()?.getCuentaBancaria();
                // Same ?? 0 fallback as the entity overload. A missing payment group gives 0 for
                // both salary figures.
                empleado.SalarioBaseCoutaAportacion = empleadoCFDI.getPagoSalario()?.getSalarioBaseCoutaAportaciones() ?? 0;
                empleado.SalarioDiarioIntegrado = empleadoCFDI.getPagoSalario()?.getSalarioDiarioIntegredo() ?? 0;
                empleado.ClaveEntidadFederativa = empleadoCFDI.getClaveEntiedadFederativa();
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear los datos de Empleado V12 | " + ex.Message);
            }
            return empleado;
        }

        /// <summary>
        /// Mapea un model a una entidad de accesoDatos Entities.Nomina.Nomina12
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static AccesoDatos.Entities.Nomina.Nomina12.Empleado MapingModelToEntities(Common.src.Model.Nomina._1_2.EmpleadoModel model)
        {
            // Replaced by the mapped object on success. This default entity is returned only when
            // AutoMapper throws.
            AccesoDatos.Entities.Nomina.Nomina12.Empleado empleado = new AccesoDatos.Entities.Nomina.Nomina12.Empleado();
            try
            {
                // The map is built per call and matches by property name. UUID, origin and the id
                // fields exist only on the entity, so they stay at their defaults here.
                var config = new AutoMapper.MapperConfiguration(cfg => cfg.CreateMap<Common.src.Model.Nomina._1_2.EmpleadoModel, AccesoDatos.Entities.Nomina.Nomina12.Empleado>());
                var mapper = config.CreateMapper();
                empleado = mapper.Map<Common.src.Model.Nomina._1_2.EmpleadoModel, AccesoDatos.Entities.Nomina.Nomina12.Empleado>(model);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear Empleado | " + ex.Message);
            }
            return empleado;
        }


        /// <summary>
        /// Mapear entity a objeto modelclass
        /// </summary>
        /// <param name="entidad"></param>
        /// <returns></returns>
        public static Common.src.Model.Nomina._1_2.EmpleadoModel MapingEntitiesToModel(AccesoDatos.Entities.Nomina.Nomina12.Empleado entidad)
        {
            // Returned as-is only if the mapping below throws.
            Common.src.Model.Nomina._1_2.EmpleadoModel empleadoModel = new Common.src.Model.Nomina._1_2.EmpleadoModel();
            try
            {
                // In this direction, entity properties that the model lacks are simply not copied.
                var config = new AutoMapper.MapperConfiguration(cfg => cfg.CreateMap<AccesoDatos.Entities.Nomina.Nomina12.Empleado, Common.src.Model.Nomina._1_2.EmpleadoModel>());
                var mapper = config.CreateMapper();
                empleadoModel = mapper.Map<AccesoDatos.Entities.Nomina.Nomina12.Empleado, Common.src.Model.Nomina._1_2.EmpleadoModel>(entidad);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear Empleado | " + ex.Message);
            }
            return empleadoModel;

        }

        /// <summary>
        /// Maps a sequence of employee entities in one Map call over IEnumerable, using the same
        /// single-type map.
        /// </summary>
        public static IEnumerable<Common.src.Model.Nomina._1_2.EmpleadoModel> MapingIEnumerableEntitiesToModel(IEnumerable<AccesoDatos.Entities.Nomina.Nomina12.Empleado> entidad)
        {
            // Null when mapping fails, unlike the single-item methods, which fall back to an empty
            // object.
            IEnumerable<Common.src.Model.Nomina._1_2.EmpleadoModel> empleadoModelList = null;
            try
            {
                var config = new AutoMapper.MapperConfiguration(cfg => cfg.CreateMap<AccesoDatos.Entities.Nomina.Nomina12.Empleado, Common.src.Model.Nomina._1_2.EmpleadoModel>());
                var mapper = config.CreateMapper();
                empleadoModelList = mapper.Map<IEnumerable<Common.src.Model.Nomina._1_2.EmpleadoModel>>(entidad);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear Empleado | " + ex.Message);
            }
            return empleadoModelList;
        }
    }
}
