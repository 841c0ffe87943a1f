/*
 * Reads a share-sale retention complement from XML elements into one EnajenaciondeAcciones object,
 * taking the version and intermediation contract as strings and the loss and gain as doubles.
 * Every element in the list writes into that same object, so the last element's values win.
 * Exceptions are logged and swallowed, so the object is returned as filled so far. Dispose follows
 * the standard pattern over one cached node list field.
 */
using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.ComplementosRetencion.EnajenaciondeAcciones
{
    public class DeserializadorEnajenaciondeAcciones : IDisposable
    {
        XmlNodeList _enajenaciondeAcciones = null;

        public CFDI.src.Complementos.EnajenaciondeAcciones.EnajenaciondeAcciones mapEnajenaciondeAcciones(XmlNodeList xPremios)
        {
            CFDI.src.Complementos.EnajenaciondeAcciones.EnajenaciondeAcciones enajenaciondeAcciones = new CFDI.src.Complementos.EnajenaciondeAcciones.EnajenaciondeAcciones();

            try
            {
                foreach (XmlElement element in xPremios)
                {
                    String sVersion = "",
                        sContratoIntermediacion;

                    double dPerdida,
                        dGanancia;

                    sVersion = XMLDocumentUtil.isAttributeOptional(element, "Version");
                    sContratoIntermediacion = XMLDocumentUtil.isAttributeOptional(element, "ContratoIntermediacion");
                    // Perdida and Ganancia go through the double helper, so how they are parsed
                    // and what a missing value becomes both come from XMLDocumentUtil.
                    dPerdida = XMLDocumentUtil.isAttributeOptionalDouble(element, "Perdida");
                    dGanancia = XMLDocumentUtil.isAttributeOptionalDouble(element, "Ganancia");

                    enajenaciondeAcciones.setVersion(sVersion);
                    enajenaciondeAcciones.setContratoIntermediacion(sContratoIntermediacion);
                    enajenaciondeAcciones.setGanancia(dGanancia);
                    enajenaciondeAcciones.setPerdida(dPerdida);
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en Deserializar Complemento | EnajenaciondeAcciones | " + ex.Message, TipoLog.LOG_INFO);
            }

            return enajenaciondeAcciones;
        }

        public void Dispose()
        {
            // Runs managed cleanup through the virtual overload, then skips finalization.
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_enajenaciondeAcciones != null)
                    ((IDisposable)_enajenaciondeAcciones).Dispose();
                _enajenaciondeAcciones = null;
            }
        }
    }
}
