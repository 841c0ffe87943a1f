/*
 * Groups three text values with no logic; each stays null until set.
 */
using System;

namespace Negocio.src.Models
{
    public class ParametrosValidaciones
    {
        public String TipoValidez { get; set; }

        public String Descripcion { get; set; }

        public String IndexImagen { get; set; }

     
    }
}
