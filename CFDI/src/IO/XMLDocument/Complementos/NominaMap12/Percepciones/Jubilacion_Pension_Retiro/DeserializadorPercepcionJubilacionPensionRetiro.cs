/*
 * Builds a JubilacionPensionRetiro from the child nodes of a retirement perception element,
 * pairing the two income amounts into an Ingreso and copying the optional totals through setters.
 * Each node in the list rebuilds the object from scratch, so with several nodes only the last one
 * is returned, and an empty list returns null. Any exception is logged, and the method returns
 * whatever was built before it, which may be null.
 */
using CFDI.src.Complementos.Nomina;
using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.Complementos.NominaMap12.Percepciones.Jubilacion_Pension_Retiro
{
        public class DeserializadorPercepcionJubilacionPensionRetiro
        {
            public JubilacionPensionRetiro nominaJubilacionPensionRetiro(XmlNodeList xNominaJubilacionPensionRetiro)
            {
                JubilacionPensionRetiro jubilacionPensionRetiro = null;
                try
                {
                    XmlElement Owned = null;
                    foreach (XmlNode nodehijo in xNominaJubilacionPensionRetiro)
                    {
                        // The cast assumes every node is an element; a text or comment node throws
                        // InvalidCastException, which lands in the catch below.
                        Owned = ((XmlElement)nodehijo);

                        // The income pair is required; TotalUnaExhibicion, TotalParcialidad and
                        // MontoDiario are read only when the node carries them.
                        double IngresoAcumulable = XMLDocumentUtil.isAttributeRequiredDouble(Owned, "IngresoAcumulable");
                        double IngresoNoAcumulable = XMLDocumentUtil.isAttributeRequiredDouble(Owned, "IngresoNoAcumulable");
                        // Absent attributes default to 0 here, but that 0 is never stored, because
                        // the setters below run only under the same HasAttribute test.
                        double TotalUnaExhibicion = Owned.HasAttribute("TotalUnaExhibicion") ? XMLDocumentUtil.isAttributeRequiredDouble(Owned, "TotalUnaExhibicion") : 0;
                        double TotalParcialidad = Owned.HasAttribute("TotalParcialidad") ? XMLDocumentUtil.isAttributeRequiredDouble(Owned, "TotalParcialidad") : 0;
                        double MontoDiario = Owned.HasAttribute("MontoDiario") ? XMLDocumentUtil.isAttributeRequiredDouble(Owned, "MontoDiario") : 0;


                        Ingreso ingreso = new Ingreso(IngresoAcumulable, IngresoNoAcumulable);

                        jubilacionPensionRetiro = new JubilacionPensionRetiro( ingreso);
                        if (Owned.HasAttribute("TotalUnaExhibicion"))
                            jubilacionPensionRetiro.setTotalUnaExhibicion(TotalUnaExhibicion);
                        if (Owned.HasAttribute("TotalParcialidad"))
                            jubilacionPensionRetiro.setTotalParcialidad(TotalParcialidad);
                        // For example, a node with IngresoAcumulable 100, IngresoNoAcumulable 50
                        // and no MontoDiario yields an Ingreso of 100 and 50, and setMontoDiario
                        // is not called.
                        if (Owned.HasAttribute("MontoDiario"))
                            jubilacionPensionRetiro.setMontoDiario(MontoDiario);

                        

                    }

                }
                catch (Exception e)
                {
                    LoggerService.LogError("Error en Deserializar Complemento | Nomiona12 | percepciones | JubilacionPensionRetiro | " + e.Message, TipoLog.LOG_INFO);
                }
                return jubilacionPensionRetiro;
            }
        }
}
