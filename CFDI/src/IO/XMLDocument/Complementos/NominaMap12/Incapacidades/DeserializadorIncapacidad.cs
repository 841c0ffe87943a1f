/*
 * Reads the leave nodes of a payroll complement into Incapacidad objects and adds them to a
 * NominaComprobante. nodoIncapacidad passes each node to deserializador, which reads the required
 * DiasIncapacidad and TipoIncapacidad and the optional ImporteMonetario. A failure is logged and
 * yields null, which the loop skips, so the other leaves are still added.
 */
using CFDI.src.Complementos.Nomina;
using CFDI.src.Utils;
using Common.Loggin;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.Complementos.NominaMap12.Incapacidades
{
	public class DeserializadorIncapacidad
	{
		public void nodoIncapacidad(XmlNodeList xNominaIncapacidad, NominaComprobante nominaComprobante)
		{
			XmlNodeList xmlNodeList = xNominaIncapacidad;
			foreach (XmlNode xNodeIncapacidad in xmlNodeList)
			{
				// A leave that failed to parse comes back null and is skipped.
				Incapacidad incapacidad = deserializador(xNodeIncapacidad);
				if (incapacidad != null)
					nominaComprobante.addIncapacidad(incapacidad);
			}
		}

		public Incapacidad deserializador(XmlNode xNominaIncapacidad)
		{
			// This null reaches the return only when an attribute read or the constructor throws.
			Incapacidad incapacidad = null;
			try
			{
				int diasIncapacidad = XMLDocumentUtil.isAttributeRequiredInt(xNominaIncapacidad, "DiasIncapacidad");
				string tipoIncapacidad = XMLDocumentUtil.isAttributeRequired(xNominaIncapacidad, "TipoIncapacidad");
				double importeMonetario = XMLDocumentUtil.isAttributeOptionalDouble(xNominaIncapacidad, "ImporteMonetario");
				incapacidad = new Incapacidad(diasIncapacidad, tipoIncapacidad);
				incapacidad.setImporteMonetario(importeMonetario);
			}
			catch (Exception ex)
			{
				LoggerService.LogError("Error en Deserializar Complemento | Nomina12 | Incapacidad | " + ex.Message);
			}
			return incapacidad;
		}
	}
}
