/*
 * Reads the servicioparcialconstruccion complement. mapParcialesConstruccion takes Version and
 * NumPerLicoAut from the matched element and creates the ServicioParcialesConstruccion.
 * deserializarElementosParcialesConstruccion then looks for Inmueble descendants in the same
 * namespace and attaches one Inmueble built from their attributes. Required and optional
 * attributes are read through XMLDocumentUtil helpers. Exceptions in either step are logged and
 * swallowed, so the result may be null or may lack its Inmueble.
 */
using CFDI.src.Complementos.Servicio_Parciales_Construccion;
using CFDI.src.Utils;
using Common.Loggin;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.Complementos.ParcialesConstruccion
{
    public class DeserializarParcialesConstruccion : IDisposable
    {

        private XmlNodeList _nodoInmueble = null;
        /// <summary>
        /// Each element replaces serviciopc, so with several matches the last element's attributes
        /// win, while the Inmueble lookup reads the first element. An exception inside the loop
        /// skips the Inmueble step and returns whatever serviciopc held at that point, which is
        /// null if it failed on the first element.
        /// </summary>
        public ServicioParcialesConstruccion mapParcialesConstruccion(XmlNodeList ServicioParcialesConstruccion)
        {
            ServicioParcialesConstruccion serviciopc = null;
            try
            {
                string Version = "";
                string NumPerLicoAut = "";
                foreach (XmlElement Eservicio in ServicioParcialesConstruccion)
                {
                    Version = XMLDocumentUtil.isAttributeRequired(Eservicio, "Version");
                    NumPerLicoAut = XMLDocumentUtil.isAttributeRequired(Eservicio, "NumPerLicoAut");

                    serviciopc = new ServicioParcialesConstruccion();
                    serviciopc.setVersion(Version);
                    serviciopc.setNumPerLicoAut(NumPerLicoAut);
                }
                // The Inmueble step has its own catch, so its failures never reach the catch
                // below.
                deserializarElementosParcialesConstruccion(ServicioParcialesConstruccion, serviciopc);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en Deserializar elementos del servicio parcial construccion | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return serviciopc;
        }


        public void deserializarElementosParcialesConstruccion(XmlNodeList XParcialesConstruccion, ServicioParcialesConstruccion parcialesConstruccion)
        {
            CFDI.src.Complementos.Servicio_Parciales_Construccion.Inmueble inmueble = null;
            try
            {
                // All fields start as empty strings. Any optional attribute left unassigned by the
                // loop reaches its setter with that starting value.
                string calle = "";
                string noExterior = "";
                string noInterior = "";
                string colonia = "";
                string localidad = "";
                string referencia = "";
                string estado = "";
                string pais = "";
                string codigoPostal = "";
                string municipio = "";
                // The search covers descendants of the first element only, in the same namespace
                // as the parent complement.
                _nodoInmueble = ((XmlElement)XParcialesConstruccion[0]).GetElementsByTagName("Inmueble", "http://www.sat.gob.mx/servicioparcialconstruccion");
                if (_nodoInmueble.Count > 0)
                {
                    // Each Inmueble overwrites the local strings, so when several exist, the
                    // single Inmueble built below uses only the last one's attributes. Calle,
                    // Estado, Municipio and CodigoPostal go through isAttributeRequired, and the
                    // rest go through isAttributeOptional.
                    foreach (XmlElement Einmueble in _nodoInmueble)
                    {
                        calle = XMLDocumentUtil.isAttributeRequired(Einmueble, "Calle");
                        estado = XMLDocumentUtil.isAttributeRequired(Einmueble, "Estado");
                        municipio = XMLDocumentUtil.isAttributeRequired(Einmueble, "Municipio");
                        codigoPostal = XMLDocumentUtil.isAttributeRequired(Einmueble, "CodigoPostal");
                        noExterior = XMLDocumentUtil.isAttributeOptional(Einmueble, "NoExterior");
                        noInterior = XMLDocumentUtil.isAttributeOptional(Einmueble, "NoInterior");
                        colonia = XMLDocumentUtil.isAttributeOptional(Einmueble, "Colonia");
                        localidad = XMLDocumentUtil.isAttributeOptional(Einmueble, "Localidad");
                        referencia = XMLDocumentUtil.isAttributeOptional(Einmueble, "Referencia");
                    }
                    // The Inmueble is built once, after the loop, and only when at least one
                    // Inmueble element was found. Otherwise this method sets no Inmueble.
                    inmueble = new CFDI.src.Complementos.Servicio_Parciales_Construccion.Inmueble();
                    inmueble.setCalle(calle);
                    inmueble.setNumeroExterior(noExterior);
                    inmueble.setNumeroInterior(noInterior);
                    inmueble.setColonia(colonia);
                    inmueble.setLocalidad(localidad);
                    inmueble.setMunicipio(municipio);
                    inmueble.setReferencia(referencia);
                    inmueble.setEstado(estado);
                    inmueble.setPais(pais);
                    inmueble.setCodigoPostal(codigoPostal);
                    // A null parcialesConstruccion makes this call throw, and the catch below logs
                    // it.
                    parcialesConstruccion.SetInmueble(inmueble);
                }
            }
            catch(Exception ex)
            {
                LoggerService.LogError("Error en Deserializar elementos del Inmueble " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);

            }
        }

        #region "DISPOSABLE"
        /// <summary>
        /// This releases the Inmueble list and clears the field, so a repeated call finds it null
        /// and skips it.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_nodoInmueble != null)
                    ((IDisposable)_nodoInmueble).Dispose();
                _nodoInmueble = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }

}
