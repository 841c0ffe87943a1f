/*
 * Turns a list of entity elements into one Entidad with OrigenRecurso and MontoRecursoPropio. Any
 * exception, including a node that fails the cast to XmlElement, is logged, and the method then
 * returns null.
 */
using CFDI.src.Complementos.Nomina;
using CFDI.src.Utils;
using Common.Loggin;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.Complementos.NominaMap12.Emisor.Entidades_SNCF
{
	public class DeserializadorEmisorEntidad
	{
		public Entidad nominaEmisorEntidades(XmlNodeList xNominaEntidades)
		{
			Entidad entidad = null;
			try
			{
				string origenRecurso = "";
				double montoRecurso = 0.0;
				// Each pass overwrites both locals, so only the last element counts. An empty list
				// gives "" and 0.0.
				foreach (XmlElement xNomEntidad in xNominaEntidades)
				{
					origenRecurso = XMLDocumentUtil.isAttributeRequired(xNomEntidad, "OrigenRecurso");
					montoRecurso = XMLDocumentUtil.isAttributeOptionalDouble(xNomEntidad, "MontoRecursoPropio");
				}
				entidad = new Entidad(origenRecurso);
				entidad.setMontoRecursoPropio(montoRecurso);
			}
			catch (Exception ex)
			{
				LoggerService.LogError("Error en Deserializar Complemento | Nomina12 | Emisor | EntidadSNCF | " + ex.Message);
			}
			return entidad;
		}
	}
}
