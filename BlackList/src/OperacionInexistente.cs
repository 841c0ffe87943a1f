/*
 * Plain record for one OperacionInexistente incident. Its string fields come in three groups, for
 * Presuncion, Operacion and Sentencia, and each group has a number or start field, oficio and
 * publication dates, and an update date, all kept as raw strings. eliminadoDeListado and
 * idContribuyente follow the same pattern as the other incident records.
 */
using BlackList;
using System;

namespace BlackList
{
    public class OperacionInexistente
    {
        /// <summary>
        /// Nullable so that a situacion missing from the JSON stays null instead of taking the
        /// enum's first value.
        /// </summary>
        public Situacion? situacion { get; set; }
        public String numeroOficioPresuncion { get; set; }
        public String fechaOficioPresuncion { get; set; }
        public String fechaPublicadoSatPresunto { get; set; }
        public String fechaPublicadoDofPresunto { get; set; }
        public String fechaActualizacionPresuntos { get; set; }
        public String numeroOperacion { get; set; }
        public String fechaOperacion { get; set; }
        public String fechaPublicadoSatOperacion { get; set; }
        public String fechaPublicadoDofOperacion { get; set; }
        public String fechaActualizacionOperacion { get; set; }
        public String sentenciaDesde { get; set; }
        public String numeroOficioSentencia { get; set; }
        public String fechaOficioSentencia { get; set; }
        public String fechaPublicadoSatSentencia { get; set; }
        public String fechaPublicadoDofSentencia { get; set; }
        public String fechaActualizacionSentencia { get; set; }
        public Boolean eliminadoDeListado { get; set; }
        public String idContribuyente { get; set; }
    }
}
