/*
 * Stores a labor RFC and a time-percentage string for one subcontracting entry, with get/set
 * method pairs and an auto-property uuid. Equality compares the RFC text from getRFC() and the
 * percentage string, and ignores uuid.
 */
using System;

namespace CFDI.src.Complementos.Nomina
{
    public class SubContracion
    {
            /*La clase contiene métodos get/set de todos los atributos*/
            
            public string uuid
            {
                set; get;
            }

            private RFC rfcLaboral;   
            
            
            private String porcentajeTiempo;

            //constructor con parametros
            public SubContracion(RFC rfcLaboral, String porcentajeTiempo)
            {
                this.rfcLaboral = rfcLaboral;
                this.porcentajeTiempo = porcentajeTiempo;
            }

            public void setRFCLaboral(RFC rfcLaboral)
            {
                this.rfcLaboral = rfcLaboral;
            }

            public RFC getRFCLaboral()
            {
                return rfcLaboral;
            }

            public void setPorcentajeTiempo(String porcentajeTiempo)
            {
                this.porcentajeTiempo = porcentajeTiempo;
            }

            public String getPorcentajeTiempo()
            {
                return porcentajeTiempo;
            }

            public override bool Equals(object obj)
            {
                // Comparing exact runtime types means an instance of a derived class never equals
                // a SubContracion, even with matching fields.
                if (obj == null || this.GetType() != obj.GetType())
                {
                    return false;
                }

                SubContracion sub = obj as SubContracion;
                if (sub != null && rfcLaboral.getRFC() == sub.rfcLaboral.getRFC() && porcentajeTiempo == sub.porcentajeTiempo){
                    return true;
                }
                // Otherwise it falls back to reference equality, so differing fields match only
                // for the same instance.
                return base.Equals(obj);
            }

            /*Métodos marcados como override*/

            public override int GetHashCode()
            {
                // The hash uses only the percentage, so objects equal under Equals hash alike.
                // Entries with "50" and different RFCs share a hash but are not equal.
                return porcentajeTiempo == null ? 0 : porcentajeTiempo.GetHashCode();
            }
    }
}
