/*
 * Groups a taxpayer's incidents into three lists; any list stays null when it is absent from the
 * JSON.
 */
using System.Collections.Generic;

namespace BlackList
{
    public class Incidencias
    {
        public List<Credito> creditos { get; set; }
        public List<Localizacion> localizacion { get; set; }
        public List<OperacionInexistente> operacionInexistente { get; set; }
    }
}
