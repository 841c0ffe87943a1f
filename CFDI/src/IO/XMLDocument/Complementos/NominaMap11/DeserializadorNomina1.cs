/*
 * Turns a payroll 1.1 Nomina element into a NominaComprobante in two calls. mapNomina reads the
 * node's own attributes and builds the employer, employee, contract, salary and pay-date objects.
 * deserializarElementosNomina then reads the child sections into that same record, searching only
 * the first node of the list. Each child section is handed to its own deserializer together with
 * the record or section object it fills. The four node lists found last stay in fields until
 * Dispose releases them.
 */
using CFDI.src.Complementos.Nomina;
using CFDI.src.IO.XMLDocument.Complementos.NominaMap11.DeduccionesMap;
using CFDI.src.IO.XMLDocument.Complementos.NominaMap11.HorasExtraMap;
using CFDI.src.IO.XMLDocument.Complementos.NominaMap11.IncapacidadesMap;
using CFDI.src.IO.XMLDocument.Complementos.NominaMap11.PercepcionesMap;
using CFDI.src.Utils;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.Complementos.NominaMap11
{
    /// <summary>
    /// Reads the payroll 1.1 complement (namespace "http://www.sat.gob.mx/nomina") into one
    /// NominaComprobante. Nothing is caught here: a missing required attribute throws to the
    /// caller.
    /// </summary>
    public class DeserializadorNomina1 : IDisposable
    {
        /// <summary>
        /// Every child lookup below matches on this namespace as well as the local name.
        /// </summary>
        public const string NAME_SPACE_NOMINA_1_1 = "http://www.sat.gob.mx/nomina";

        /// <summary>
        /// Lists found by the latest deserializarElementosNomina call, kept only so Dispose can
        /// release them; each call replaces them.
        /// </summary>
        private XmlNodeList _nodoPercepciones = null;
        private XmlNodeList _nodoDeducciones = null;
        private XmlNodeList _nodoIncapacidades = null;
        private XmlNodeList _nodoHorasExtras = null;

        /// <summary>
        /// Reads the attributes of the Nomina node; with several nodes the last one wins. The
        /// employer's registration goes to the emisor and the employee data to the receptor.
        /// </summary>
        public NominaComprobante mapNomina(XmlNodeList xNomina)
        {
            NominaComprobante nomina = new NominaComprobante();
            // Values from each node are built into fresh objects and set on the same record,
            // replacing those of an earlier node.
            foreach (XmlElement elemento in xNomina)
            {
                string version = XMLDocumentUtil.isAttributeRequired(elemento, "Version");
                string numeroEmpleado = XMLDocumentUtil.isAttributeRequired(elemento, "NumEmpleado");
                string curp = XMLDocumentUtil.isAttributeRequired(elemento, "CURP");
                string tipoRegimen = XMLDocumentUtil.isAttributeRequired(elemento, "TipoRegimen");
                DateTime fechaPago = XMLDocumentUtil.isAttributeRequiredDateTime(elemento, "FechaPago");
                DateTime fechaInicialPago = XMLDocumentUtil.isAttributeRequiredDateTime(elemento, "FechaInicialPago");
                DateTime fechaFinalPago = XMLDocumentUtil.isAttributeRequiredDateTime(elemento, "FechaFinalPago");
                double numeroDiasPagados = XMLDocumentUtil.isAttributeRequiredDouble(elemento, "NumDiasPagados");
                string periodicidadPago = XMLDocumentUtil.isAttributeRequired(elemento, "PeriodicidadPago");

                // The reads below are the optional ones. All reads run before any object is built,
                // so a missing required attribute stops the method before anything from this node
                // reaches the record.
                string registroPatronal = XMLDocumentUtil.isAttributeOptional(elemento, "RegistroPatronal");
                string numeroSeguridadSocial = XMLDocumentUtil.isAttributeOptional(elemento, "NumSeguridadSocial");
                string departamento = XMLDocumentUtil.isAttributeOptional(elemento, "Departamento");
                string clabe = XMLDocumentUtil.isAttributeOptional(elemento, "CLABE");
                string banco = XMLDocumentUtil.isAttributeOptional(elemento, "Banco");
                DateTime? fechaInicioRelLaboral = XMLDocumentUtil.isAttributeOptionalDateTime(elemento, "FechaInicioRelLaboral");
                string antiguedad = XMLDocumentUtil.isAttributeOptional(elemento, "Antiguedad");
                string puesto = XMLDocumentUtil.isAttributeOptional(elemento, "Puesto");
                string tipoContrato = XMLDocumentUtil.isAttributeOptional(elemento, "TipoContrato");
                string tipoJornada = XMLDocumentUtil.isAttributeOptional(elemento, "TipoJornada");
                double salarioBaseCotApor = XMLDocumentUtil.isAttributeOptionalDouble(elemento, "SalarioBaseCotApor");
                string riesgoPuesto = XMLDocumentUtil.isAttributeOptional(elemento, "RiesgoPuesto");
                double salarioDiarioIntegrado = XMLDocumentUtil.isAttributeOptionalDouble(elemento, "SalarioDiarioIntegrado");

                // The same FechaPago instance is passed to the salary payment and, further down,
                // to the record.
                FechaPago fPago = new FechaPago();
                fPago.setFecha(fechaPago);
                fPago.setFechaInicial(fechaInicialPago);
                fPago.setFechaFinal(fechaFinalPago);

                Patron patron = new Patron();
                patron.setRegistroPatronal(registroPatronal);

                // Contract type comes first and regime type second in this constructor call.
                // TipoJornada is set on the contract here and again on the employee below.
                Contrato contrato = new Contrato(tipoContrato, tipoRegimen);
                contrato.setFechaInicioRelacionLaboral(fechaInicioRelLaboral);
                contrato.setTipoJornada(tipoJornada);

                // The CLABE read above goes to the salary payment as its bank account and is also
                // set on the record directly.
                PagoSalario pagoSalario = new PagoSalario(periodicidadPago);
                pagoSalario.setBanco(banco);
                pagoSalario.setCuentaBancaria(clabe);
                pagoSalario.setSalarioBaseCoutaAportaciones(salarioBaseCotApor);
                pagoSalario.setSalarioDiarioIntegrado(salarioDiarioIntegrado);
                pagoSalario.setFechaPago(fPago);

                // The CURP string is wrapped in a CURP object before the employee is built around
                // it; job title and risk level are paired in one ActividadPuesto.
                Empleado empleado = new Empleado(new CURP(curp));
                empleado.setNumeroEmpleado(numeroEmpleado);
                empleado.setNumeroSeguroSocial(numeroSeguridadSocial);
                empleado.setDepartamento(departamento);
                empleado.setAntiguidad(antiguedad);
                empleado.setTipoJornada(tipoJornada);
                empleado.setActividadPuesto(new ActividadPuesto(puesto, riesgoPuesto));
                empleado.setContrato(contrato);
                empleado.setPagoSalario(pagoSalario);

                // The record's setters all run at the end of the iteration. A throw from a later
                // node's required read therefore leaves the record as the previous node left it.
                nomina.setVersion(version);
                nomina.setClabe(clabe);
                nomina.setFechaPago(fPago);
                nomina.setNumeroDiasPagados(numeroDiasPagados);
                nomina.setEmisor(patron);
                nomina.setReceptor(empleado);
            }
            return nomina;
        }

        /// <summary>
        /// Reads Percepciones, Deducciones, Incapacidades and HorasExtras below the first Nomina
        /// node into the given record.
        /// </summary>
        public void deserializarElementosNomina(XmlNodeList XNomina, Comprobante comprobante, NominaComprobante nomina)
        {
            // Only the first Nomina node is searched. The list must hold at least one node,
            // because with none the indexer yields null and the searches below fail.
            XmlElement elemento = (XmlElement)XNomina[0];

            // GetElementsByTagName searches all descendants of the Nomina element, so nested
            // matches are included, and each search needs the payroll namespace as well as the
            // name.
            _nodoPercepciones = elemento.GetElementsByTagName("Percepciones", NAME_SPACE_NOMINA_1_1);
            if (_nodoPercepciones.Count > 0)
            {
                // The two totals come from the first Percepciones node only; a missing total
                // throws before any Percepcion is read.
                double totalGravado = XMLDocumentUtil.isAttributeRequiredDouble(_nodoPercepciones[0], "TotalGravado");
                double totalExento = XMLDocumentUtil.isAttributeRequiredDouble(_nodoPercepciones[0], "TotalExento");
                Percepciones percepciones = new Percepciones(totalGravado, totalExento);
                // Only Percepcion elements under that first Percepciones node are read into the
                // Percepciones object, which is set on the record afterwards.
                new DeserializadorPercecion().nodesPercepcion(((XmlElement)_nodoPercepciones[0]).GetElementsByTagName("Percepcion", NAME_SPACE_NOMINA_1_1), percepciones);
                nomina.setPercepciones(percepciones);
            }

            _nodoDeducciones = elemento.GetElementsByTagName("Deducciones", NAME_SPACE_NOMINA_1_1);
            if (_nodoDeducciones.Count > 0)
            {
                // Deducciones is built around the record itself, then filled from the Deduccion
                // elements under the first Deducciones node.
                Deducciones deducciones = new Deducciones(nomina);
                new DeserializadorDeduccion().nodesDeduccion(((XmlElement)_nodoDeducciones[0]).GetElementsByTagName("Deduccion", NAME_SPACE_NOMINA_1_1), deducciones);
                nomina.setDeducciones(deducciones);
            }

            // The individual Incapacidad elements are searched directly, with no wrapper step, and
            // the deserializer writes them into the record itself.
            _nodoIncapacidades = elemento.GetElementsByTagName("Incapacidad", NAME_SPACE_NOMINA_1_1);
            if (_nodoIncapacidades.Count > 0)
            {
                new DeserializadorIncapacidad().nodesIncapacidad(_nodoIncapacidades, nomina);
            }

            // HorasExtra elements take the same route, straight into the record.
            _nodoHorasExtras = elemento.GetElementsByTagName("HorasExtra", NAME_SPACE_NOMINA_1_1);
            if (_nodoHorasExtras.Count > 0)
            {
                new DeserializadorHoraExtra().nodesHorasExtra(_nodoHorasExtras, nomina);
            }
        }

        /// <summary>
        /// Releases whichever of the four lists were set and nulls each field, so a repeat call
        /// finds nothing to release.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_nodoPercepciones != null)
                {
                    ((IDisposable)_nodoPercepciones).Dispose();
                    _nodoPercepciones = null;
                }
                if (_nodoDeducciones != null)
                {
                    ((IDisposable)_nodoDeducciones).Dispose();
                    _nodoDeducciones = null;
                }
                if (_nodoIncapacidades != null)
                {
                    ((IDisposable)_nodoIncapacidades).Dispose();
                    _nodoIncapacidades = null;
                }
                if (_nodoHorasExtras != null)
                {
                    ((IDisposable)_nodoHorasExtras).Dispose();
                    _nodoHorasExtras = null;
                }
            }
        }

        /// <summary>
        /// The true flag tells the virtual overload that the managed node lists may be released.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
