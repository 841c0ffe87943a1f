using CFDI.src.Complementos.Nomina;
using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.Complementos.NominaMap12.Percepciones.Jubilacion_Pension_Retiro
{
        /// <summary>
        /// Builds the retirement or pension part of the perceptions from its XML nodes.
        /// </summary>
        public class DeserializadorPercepcionJubilacionPensionRetiro
        {
            /// <summary>
            /// Returns null for an empty list or on any read error. With several nodes only the
            /// object from the last node is returned.
            /// </summary>
            public JubilacionPensionRetiro nominaJubilacionPensionRetiro(XmlNodeList xNominaJubilacionPensionRetiro)
            {
                JubilacionPensionRetiro jubilacionPensionRetiro = null;
                try
                {
                    XmlElement Owned = null;
                    foreach (XmlNode nodehijo in xNominaJubilacionPensionRetiro)
                    {
                        // A non-element node throws here; the catch keeps the object built from
                        // the previous node, if there is one.
                        Owned = ((XmlElement)nodehijo);

                        // All five amounts are required, including both TotalUnaExhibicion and
                        // TotalParcialidad, so a node that carries only one of them fails the
                        // whole read.
                        double IngresoAcumulable = XMLDocumentUtil.isAttributeRequiredDouble(Owned, "IngresoAcumulable");
                        double IngresoNoAcumulable = XMLDocumentUtil.isAttributeRequiredDouble(Owned, "IngresoNoAcumulable");
                        double TotalUnaExhibicion = XMLDocumentUtil.isAttributeRequiredDouble(Owned, "TotalUnaExhibicion");
                        double TotalParcialidad = XMLDocumentUtil.isAttributeRequiredDouble(Owned, "TotalParcialidad");
                        double MontoDiario = XMLDocumentUtil.isAttributeRequiredDouble(Owned, "MontoDiario");


                        // The income pair goes into the constructor; the payment totals are set
                        // afterwards.
                        Ingreso ingreso = new Ingreso(IngresoAcumulable, IngresoNoAcumulable);

                        jubilacionPensionRetiro = new JubilacionPensionRetiro( ingreso);
                        jubilacionPensionRetiro.setTotalUnaExhibicion(TotalUnaExhibicion);
                        jubilacionPensionRetiro.setTotalParcialidad(TotalParcialidad);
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
