/*
 * Plain data record of one overtime entry in the 1.2 layout, linked to a perception through
 * IdGuidPercepcion; PercepcionesModel and NominaModel each hold a list of it.
 */
using System;

namespace Common.src.Model.Nomina._1_2
{
    public class HorasExtraModel
    {
        public String UUID { get; set; }
        public string Dia { get; set; }
        public String TipoHora { get; set; }
        public String HoraExtra { get; set; }
        public Double ImportePagado { get; set; }
        public string Procedencia { get; set; }

        public  string IdGuidPercepcion { get; set; }
    }
}
