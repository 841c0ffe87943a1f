/*
 * Builds one SubsidioEmpleo from the SubsidioCausado attribute of a list of elements. Any
 * exception is logged, and the method then returns null.
 */
using CFDI.src.Complementos.Nomina;
using CFDI.src.Utils;
using Common.Loggin;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.Complementos.NominaMap12.OtrosPagos.Subsidio_al_empleo
{
	public class DeserializadorSubsidioEmpleado
	{
		public SubsidioEmpleo nominaSubsidioEmpleo(XmlNodeList xNominaSubsidioEmpleo)
		{
			SubsidioEmpleo subsidioEmpleo = null;
			try
			{
				double subsidioCausado = 0.0;
				// Only the last element's value survives the loop, and with no elements the amount
				// stays 0.0.
				foreach (XmlElement xNomSubsidio in xNominaSubsidioEmpleo)
				{
					subsidioCausado = XMLDocumentUtil.isAttributeRequiredDouble(xNomSubsidio, "SubsidioCausado");
				}
				subsidioEmpleo = new SubsidioEmpleo(subsidioCausado);
			}
			catch (Exception ex)
			{
				LoggerService.LogError("Error en Deserializar Complemento | Nomina12 | OtroPago | SubsidioEmpleo |" + ex.Message);
			}
			return subsidioEmpleo;
		}
	}
}
