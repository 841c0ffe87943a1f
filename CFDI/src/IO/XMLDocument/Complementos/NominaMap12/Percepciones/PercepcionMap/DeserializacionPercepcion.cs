/*
 * Reads each Percepcion element of a nomina12 Percepciones section into a DetalleNomina and adds
 * it to the Percepciones object it is given. nodosPercepcion drives the loop: deserializador
 * copies the five attributes, then elementosPercepcion searches the same element for
 * AccionesOTitulos and HorasExtra and hands them to their own deserializers. The two node lists
 * are kept in fields for Dispose, so Dispose only reaches those of the last percepcion processed.
 */
using CFDI.src.Complementos.Nomina;
using CFDI.src.IO.XMLDocument.Complementos.NominaMap12.Percepciones.Percepcion.Acciones_o_Titulos;
using CFDI.src.IO.XMLDocument.Complementos.NominaMap12.Percepciones.Percepcion.Horas_Extra;
using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.Complementos.NominaMap12.Percepciones.PercepcionMap
{
    public class DeserializacionPercepcion: IDisposable
    {
        XmlNodeList _nodoAccionesTitulos = null;
        XmlNodeList _nodoHoraExtra = null;


        /// <summary>
        /// A percepcion whose attributes cannot be read yields null and is left out. One whose
        /// AccionesOTitulos or HorasExtra fail is still added, because elementosPercepcion logs its
        /// own errors.
        /// </summary>
        public void nodosPercepcion(XmlNodeList xNominaPercepcion ,CFDI.src.Complementos.Nomina.Percepciones percepciones)
        {
            XmlNodeList XPercepcion = null;
            foreach (XmlNode NominaPercepcion in xNominaPercepcion)
            {
                // SelectNodes(".") wraps the current node in a one-item list, which
                // elementosPercepcion reads through index 0.
                XPercepcion = NominaPercepcion.SelectNodes(".");
                DetalleNomina percepcion = deserializador(NominaPercepcion);
                if (percepcion == null)
                {
                    continue;
                }
                elementosPercepcion(XPercepcion, percepcion);
                percepciones.addPercepcion(percepcion);
            }
        }
        /// <summary>
        /// All attributes are read before the DetalleNomina is created, so any failure returns null
        /// rather than a half-filled object.
        /// </summary>
        public DetalleNomina deserializador(XmlNode xNominaPercepcion)
        {
            DetalleNomina percepcion = null;
            try
            {
                string TipoPercepcion = XMLDocumentUtil.isAttributeRequired(xNominaPercepcion, "TipoPercepcion");
                string Clave = XMLDocumentUtil.isAttributeRequired(xNominaPercepcion, "Clave");
                string Concepto = XMLDocumentUtil.isAttributeRequired(xNominaPercepcion, "Concepto");
                double ImporteGravado = XMLDocumentUtil.isAttributeRequiredDouble(xNominaPercepcion, "ImporteGravado");
                double ImporteExento = XMLDocumentUtil.isAttributeRequiredDouble(xNominaPercepcion, "ImporteExento");

                percepcion = new DetalleNomina();
                percepcion.setTipo(TipoPercepcion);
                percepcion.setClave(Clave);
                percepcion.setConcepto(Concepto);
                percepcion.setImporeGravado(ImporteGravado);
                percepcion.setImporteExento(ImporteExento);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en Deserializar Complemento | Nomiona12 | percepciones | percepcion | "+ex.Message, TipoLog.LOG_INFO);
            }

            return percepcion;
        }

        private void elementosPercepcion(XmlNodeList XPercepcion, DetalleNomina percepcion)
        {
            try
            {
                // These searches cover every descendant of this percepcion, not only its direct
                // children.
                _nodoAccionesTitulos = ((XmlElement)XPercepcion[0]).GetElementsByTagName("AccionesOTitulos", "http://www.sat.gob.mx/nomina12");
                _nodoHoraExtra = ((XmlElement)XPercepcion[0]).GetElementsByTagName("HorasExtra", "http://www.sat.gob.mx/nomina12");


                if (_nodoAccionesTitulos.Count > 0)
                {
                    // AccionesOTitulos is built and returned to be set here, whereas the
                    // HorasExtra helper is given the percepcion and no value comes back.
                    DeserializadoPercepcionAccionesTitulo DnodoAccioneTitulo = new DeserializadoPercepcionAccionesTitulo();
                    AccionesTitulo accionesTitulo = DnodoAccioneTitulo.nominaAccionesTitulo(_nodoAccionesTitulos);
                    percepcion.setAccionesTitulo(accionesTitulo);
                }

                if (_nodoHoraExtra.Count > 0)
                {
                    DeserializacionPercioneHorasExtra DnodosHoraExtra = new DeserializacionPercioneHorasExtra();
                    DnodosHoraExtra.nodosHorasExtras(_nodoHoraExtra, percepcion);
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en Deserializar Elementos | AccionesOTitulos | HorasExtra | " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if(_nodoAccionesTitulos != null)
                {
                    ((IDisposable)_nodoAccionesTitulos).Dispose();
                }
                if(_nodoHoraExtra != null)
                {
                    ((IDisposable)_nodoHoraExtra).Dispose();
                }
            }
        }
    }
}
