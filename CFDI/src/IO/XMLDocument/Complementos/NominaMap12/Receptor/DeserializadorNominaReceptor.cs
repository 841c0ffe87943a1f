/*
 * Builds the Empleado for a nomina12 Receptor. NominaReceptor reads the attributes and assembles
 * the contract, job, salary-payment and CURP objects from them. deserializarElementosReceptor then
 * looks for SubContratacion elements and passes them, together with the empleado, to their own
 * deserializer. The SubContratacion node list is kept in a field so Dispose can release it. Both
 * methods log their errors instead of throwing them.
 */
using CFDI.src.Complementos.Nomina;
using CFDI.src.IO.XMLDocument.Complementos.NominaMap12.Receptor.SubContracionMap;
using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.Complementos.NominaMap12.Receptor
{
    public class DeserializadorNominaReceptor : IDisposable
    {
        XmlNodeList _nodoSubContratacion = null;
        /// <summary>
        /// Returns null when reading attributes or building the sub-objects throws. The caller in
        /// DeserializadorNomina2 still passes that result on to deserializarElementosReceptor and
        /// setReceptor.
        /// </summary>
        public Empleado NominaReceptor(XmlNodeList xNodoReceptor)
        {
            Empleado empleado = null;
            try
            {
                // These defaults remain when xNodoReceptor is empty, so an Empleado with empty
                // strings, zeros and no start date is still built.
                string Curp = "";
                string NumSeguridadSocial = "";
                DateTime? FechaInicioRelLaboral = null;
                string Antiguedad = "";
                string TipoContrato = "";
                string Sindicalizado = "";
                string TipoJornada = "";
                string TipoRegimen = "";
                string NumeroEmpleado = "";
                string Departamento = "";
                string Puesto = "";
                string RiesgoPuesto = "";
                string PeriodicidadPago = "";
                string Banco = "";
                double SalarioBaseCotApor = 0;
                double SalarioDiarioIntegrado = 0;
                string CuentaBancaria = "";
                string ClaveEntFed = "";

                // Each element overwrites every local, so with two Receptor elements all values
                // come from the second one.
                foreach (XmlElement elementoReceptor in xNodoReceptor)
                {
                    Curp = XMLDocumentUtil.isAttributeRequired(elementoReceptor, "Curp"); // Oblig
                    TipoContrato = XMLDocumentUtil.isAttributeRequired(elementoReceptor, "TipoContrato"); // Oblig
                    TipoRegimen = XMLDocumentUtil.isAttributeRequired(elementoReceptor, "TipoRegimen"); // Oblig
                    NumeroEmpleado = XMLDocumentUtil.isAttributeRequired(elementoReceptor, "NumEmpleado"); //Oblig
                    PeriodicidadPago = XMLDocumentUtil.isAttributeRequired(elementoReceptor, "PeriodicidadPago"); // Oblig
                    ClaveEntFed = XMLDocumentUtil.isAttributeRequired(elementoReceptor, "ClaveEntFed"); // Oblig
                    NumSeguridadSocial = XMLDocumentUtil.isAttributeOptional(elementoReceptor, "NumSeguridadSocial");
                    FechaInicioRelLaboral = XMLDocumentUtil.isAttributeOptionalDateTime(elementoReceptor, "FechaInicioRelLaboral");
                    // The attribute name contains a ü and has to match the XML exactly.
                    Antiguedad = XMLDocumentUtil.isAttributeOptional(elementoReceptor, "Antigüedad");
                    Sindicalizado = XMLDocumentUtil.isAttributeOptional(elementoReceptor, "Sindicalizado");
                    TipoJornada = XMLDocumentUtil.isAttributeOptional(elementoReceptor, "TipoJornada");
                    Departamento = XMLDocumentUtil.isAttributeOptional(elementoReceptor, "Departamento");
                    Puesto = XMLDocumentUtil.isAttributeOptional(elementoReceptor, "Puesto");
                    RiesgoPuesto = XMLDocumentUtil.isAttributeOptional(elementoReceptor, "RiesgoPuesto");
                    Banco = XMLDocumentUtil.isAttributeOptional(elementoReceptor, "Banco");
                    CuentaBancaria = XMLDocumentUtil.isAttributeOptional(elementoReceptor, "CuentaBancaria");
                    SalarioBaseCotApor = XMLDocumentUtil.isAttributeOptionalDouble(elementoReceptor, "SalarioBaseCotApor");
                    SalarioDiarioIntegrado = XMLDocumentUtil.isAttributeOptionalDouble(elementoReceptor, "SalarioDiarioIntegrado");
                }

                // Attributes are grouped into sub-objects before the Empleado exists: contract
                // data goes to Contrato, Puesto and RiesgoPuesto to ActividadPuesto, and payment
                // data to PagoSalario.
                Contrato contrato = new Contrato(TipoContrato, TipoRegimen);
                contrato.setFechaInicioRelacionLaboral(FechaInicioRelLaboral);

                ActividadPuesto actividaPuesto = new ActividadPuesto(Puesto, RiesgoPuesto);

                PagoSalario PagoSalario = new PagoSalario(PeriodicidadPago);
                PagoSalario.setBanco(Banco);
                PagoSalario.setSalarioBaseCoutaAportaciones(SalarioBaseCotApor);
                PagoSalario.setSalarioDiarioIntegrado(SalarioDiarioIntegrado);
                PagoSalario.setCuentaBancaria(CuentaBancaria);

                // If anything before this assignment throws, null is returned. A failure in the
                // setters below returns the partly filled empleado instead.
                empleado = new Empleado(new CURP(Curp));
                empleado.setNumeroSeguroSocial(NumSeguridadSocial);
                empleado.setAntiguidad(Antiguedad);
                empleado.setSindicalizado(Sindicalizado);
                empleado.setTipoJornada(TipoJornada);
                empleado.setNumeroEmpleado(NumeroEmpleado);
                empleado.setDepartamento(Departamento);
                empleado.setActividadPuesto(actividaPuesto);
                empleado.setClaveEntiedadFederativa(ClaveEntFed);
                empleado.setContrato(contrato);
                empleado.setPagoSalario(PagoSalario);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en Deserializar Complemento | Nomina12 | Receptor | " + ex.Message, TipoLog.LOG_INFO);
            }
            return empleado;
        }
        /// <summary>
        /// Only the first Receptor element is searched, including all of its descendants. The
        /// SubContratacion elements found are handed to DeserializadorReceptorSubContratacion
        /// together with the empleado, and nothing is returned.
        /// </summary>
        public void deserializarElementosReceptor(XmlNodeList XReceptor, Empleado empleado)
        {
            try
            {
                // An empty XReceptor makes XReceptor[0] null, so this call throws and the catch
                // below logs it.
                _nodoSubContratacion = ((XmlElement)XReceptor[0]).GetElementsByTagName("SubContratacion", "http://www.sat.gob.mx/nomina12");

                if (_nodoSubContratacion.Count > 0)
                {
                    var SubContrato = new DeserializadorReceptorSubContratacion();
                    SubContrato.nodeSubContrataciones(_nodoSubContratacion, empleado);
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en Deserializar Elementos | SubContratacion | "+ex.Message, TipoLog.LOG_INFO);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the stored SubContratacion list is released; the subcontratación helper is a local
        /// and is not kept.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if(_nodoSubContratacion != null)
                {
                    ((IDisposable)_nodoSubContratacion).Dispose();
                }
            }
        }
    }
}
