/*
 * Groups collections of invoices, withholdings, clients, suppliers, employees, payment invoices,
 * blacklist entries, CIEC queries and companies in one object. Dispose releases collections by
 * setting each non-null one to null and forcing a blocking garbage collection after each.
 * Disposing a fully populated instance can therefore run up to eight collections.
 */
using Common.src.Model.BlackList;
using Common.src.Model.Pago;
using Common.src.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using Common.src.Model.Catalogos;
using Common.src.Model.Certificados;

namespace Common.src.Model
{
    public class ProcedenciaModel: IDisposable
    {
        public IEnumerable<ComprobanteModel> comprobantes { get; set; }

        public IEnumerable<RetencionModel> retenciones { get; set; }

        public IEnumerable<ClienteModel> clientes { get; set; }

        public IEnumerable<ConsultaWSSATModel> consultasCIEC { get; set; }

        public IEnumerable<ProveedorModel> proveedores { get; set; }

        public IEnumerable<EmpleadoModel> empleados { get; set; }

        public IEnumerable<ComprobantePagosModel> comprobantesPagos { get; set; }

        public IEnumerable<BlackContribuyentesModel> ListaNegra { get; set; }

        public IEnumerable<EmpresaModel> empresas { get; set; }


        #region Garbage Collector

        /// <summary>
        /// Each collection is checked on its own, so any subset may be set. After the call those
        /// properties read null, and a second call finds them all null and does nothing.
        /// GC.WaitForPendingFinalizers runs before GC.Collect, so pending finalizers finish before
        /// the next collection starts.
        /// </summary>
        public void Dispose()
        {
            if (comprobantes != null)
            {
                comprobantes.ToList().Clear();
                comprobantes = null;

                GC.WaitForPendingFinalizers();
                GC.Collect();
            }

            if (clientes != null)
            {
                clientes.ToList().Clear();
                clientes = null;

                GC.WaitForPendingFinalizers();
                GC.Collect();
            }

            if (proveedores != null)
            {
                proveedores.ToList().Clear();
                proveedores = null;

                GC.WaitForPendingFinalizers();
                GC.Collect();
            }

            if (empleados != null)
            {
                empleados.ToList().Clear();
                empleados = null;

                GC.WaitForPendingFinalizers();
                GC.Collect();
            }

            if (comprobantesPagos != null)
            {
                comprobantesPagos.ToList().Clear();
                comprobantesPagos = null;

                GC.WaitForPendingFinalizers();
                GC.Collect();
            }

            if (ListaNegra != null)
            {
                ListaNegra.ToList().Clear();
                ListaNegra = null;

                GC.WaitForPendingFinalizers();
                GC.Collect();
            }

            if (consultasCIEC != null)
            {
                consultasCIEC.ToList().Clear();
                consultasCIEC = null;

                GC.WaitForPendingFinalizers();
                GC.Collect();
            }

            if (retenciones != null)
            {
                retenciones.ToList().Clear();
                retenciones = null;

                GC.WaitForPendingFinalizers();
                GC.Collect();
            }

        }

        #endregion
    }
}
