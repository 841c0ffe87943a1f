/*
 * Maps rows of the C_Complementos table to objects, with IdComplemento as the primary key and a
 * Clave and a Descripcion for each row.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Common.src.Entidades
{
    [Table("C_Complementos")]

    public class Complemento
    {
        [Key]
        public int IdComplemento{ get; set; }
        public string Clave { get; set; }
        public string Descripcion { get; set; }
    }
}
