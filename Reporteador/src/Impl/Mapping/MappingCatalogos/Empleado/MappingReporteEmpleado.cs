/*
 * Turns each employee model into a ParametrosEmpleados entry and stores the list, in input order,
 * on a new ParametrosReporteBuilder.
 */
using Common.src.Model.Catalogos;
using Common.src.Model.Configuraciones;
using System.Collections.Generic;
using Reporteador.src.Mapping;
using System.Collections;
using Reporteador.src.Parametros;

namespace Reporteador.src.Impl.Mapping.MappingCatalogos.Empleado
{
    public class MappingReporteEmpleado : IMappingReporte
    {
        IEnumerable<EmpleadoModel> _empleado;

        /// <summary>
        /// Keeps a reference to the caller's sequence, which is enumerated each time get runs, so a
        /// changed source gives different entries.
        /// </summary>
        public MappingReporteEmpleado(IEnumerable<EmpleadoModel> empleado)
        {
            _empleado = empleado;
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Requires a non-null sequence, because foreach on null throws. An empty sequence gives an
        /// empty list rather than null. Each call returns a new builder.
        /// </summary>
        public ParametrosReporteBuilder get()
        {
            ParametrosReporteBuilder parametrosReporteBuilder = new ParametrosReporteBuilder();


            List<ParametrosEmpleados> lParametrosEmpleados = new List<ParametrosEmpleados>();
            foreach (EmpleadoModel empleado in _empleado)
            {
                ParametrosEmpleados parametrosEmpleados = new ParametrosEmpleados();
                parametrosEmpleados.Empleado = empleado;
                lParametrosEmpleados.Add(parametrosEmpleados);
                
            }
            parametrosReporteBuilder.ParametrosEmpleados = lParametrosEmpleados;
            return parametrosReporteBuilder;
        }
    }
}
