/*
 * Lists the catalog kinds a report request can select, each tagged with a Description text;
 * CatalogosFactory switches on these values.
 */
using System.ComponentModel;

namespace Common.src.Enum
{
    public enum TipoCatalogo
    {
        [Description("Cliente")]
        Cliente = 0,

        [Description("Empleado")]
        Empleado = 1,

        [Description("Proveedor")]
        Proveedor = 2,

        [Description("Consultas")]
        Consultas = 3,

        [Description("Consultas")]
        Retenciones = 4,

        [Description("Empresa")]
        Empresa = 5
    }
}
