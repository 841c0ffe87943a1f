/*
 * Groups the client, employee and supplier lists; all three stay null until assigned, because none
 * has an initializer.
 */
using System.Collections.Generic;

namespace Common.src.Model.Catalogos
{
    public class CatalogosModel
    {
        public IEnumerable<ClienteModel> Clientes { get; set; }
        public IEnumerable<EmpleadoModel> Empleados { get; set; }
        public IEnumerable<ProveedorModel> Proveedores { get; set; }
    }
}
