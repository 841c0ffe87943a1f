/*
 * Reads the deduction nodes of a payroll complement into DetalleNomina objects and adds them to a
 * Deducciones collection. nodeDeduccion hands each node to deserializador, which reads
 * TipoDeduccion, Clave, Concepto and Importe. Any exception while reading is logged and turns that
 * node into null, so one bad deduction drops only itself while the rest are still added.
 */
using CFDI.src.Complementos.Nomina;
using CFDI.src.Utils;
using Common.Loggin;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.Complementos.NominaMap12.Deducciones
{
	public class DeserializadorDeduccion
	{
		public void nodeDeduccion(XmlNodeList xNominaDeduccion, CFDI.src.Complementos.Nomina.Deducciones deducciones)
		{
			XmlNodeList xmlNodeList = xNominaDeduccion;
			foreach (XmlNode xNodeDeduccion in xmlNodeList)
			{
				// A deduction that failed to parse comes back null and is skipped.
				DetalleNomina deduccion = deserializador(xNodeDeduccion);
				if (deduccion != null)
					deducciones.addDeduccion(deduccion);
			}
		}

		public DetalleNomina deserializador(XmlNode xNominaDeduccion)
		{
			// This stays null when any attribute read throws, and the caller's null check depends
			// on that.
			DetalleNomina deduccion = null;
			try
			{
				string clave;
				string concepto;
				string tipo = XMLDocumentUtil.isAttributeRequired(xNominaDeduccion, "TipoDeduccion");
				clave = XMLDocumentUtil.isAttributeRequired(xNominaDeduccion, "Clave");
				concepto = XMLDocumentUtil.isAttributeRequired(xNominaDeduccion, "Concepto");
				double importeExento = XMLDocumentUtil.isAttributeRequiredDouble(xNominaDeduccion, "Importe");
				deduccion = new DetalleNomina();
				deduccion.setTipo(tipo);
				deduccion.setConcepto(concepto);
				deduccion.setClave(clave);
				deduccion.setImporteExento(importeExento);
			}
			catch (Exception ex)
			{
				LoggerService.LogError("Error en Deserializar Complemento | Nomina12 | deducciones | Deduccion | " + ex.Message);
			}
			return deduccion;
		}
	}
}
