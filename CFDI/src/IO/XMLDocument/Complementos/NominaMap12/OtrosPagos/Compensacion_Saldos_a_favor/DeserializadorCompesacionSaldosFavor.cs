/*
 * Builds one CompensacionSaldo from a list of balance-in-favour elements, reading SaldoAFavor, Año
 * and RemanenteSalFav. Any exception is logged, and the method then returns null.
 */
using CFDI.src.Complementos.Nomina;
using CFDI.src.Utils;
using Common.Loggin;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.Complementos.NominaMap12.OtrosPagos.Compensacion_Saldos_a_favor
{
	public class DeserializadorCompesacionSaldosFavor
	{
		public CompensacionSaldo nominaSaldosFavor(XmlNodeList xNominaSaldosFavor)
		{
			CompensacionSaldo compensacionSaldo = null;
			try
			{
				double saldoaFavor = 0.0;
				string año = "";
				double remanenteSalFav = 0.0;
				// The values are overwritten on every pass, so only the last element is used. An
				// empty list builds the object from 0.0, "" and 0.0, and a node that is not an
				// XmlElement throws at the cast.
				foreach (XmlElement xNomcompensacionSaldos in xNominaSaldosFavor)
				{
					saldoaFavor = XMLDocumentUtil.isAttributeRequiredDouble(xNomcompensacionSaldos, "SaldoAFavor");
					año = XMLDocumentUtil.isAttributeRequired(xNomcompensacionSaldos, "Año");
					remanenteSalFav = XMLDocumentUtil.isAttributeRequiredDouble(xNomcompensacionSaldos, "RemanenteSalFav");
				}
				compensacionSaldo = new CompensacionSaldo(saldoaFavor, año, remanenteSalFav);
			}
			catch (Exception ex)
			{
				LoggerService.LogError("Error en Deserializar Complemento | Nomina12 | OtroPago | CompesacionAFavor |" + ex.Message);
			}
			return compensacionSaldo;
		}
	}
}
