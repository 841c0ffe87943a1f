/*
 * Builds a report file on disk and then opens it. generar and generarPersonalizado each build a
 * timestamped file name under _parametros.Path and write the full path back into the parameters.
 * Each then asks MappingFactory for the mapping that matches the source kind and keeps that
 * mapping's builder. The builder receives the path plus either the payment-date filter or the
 * output format, and ReporteadorSAT creates the writer for the report kind, which fills and saves
 * the file. Dispose releases the parameters and the builder from the last run, so it belongs after
 * generation.
 */
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Reporteador.src.Mapping;
using Reporteador.src.Parametros;
using System;
using System.Diagnostics;
using System.IO;

namespace Reporteador.src.Impl
{
    public class GeneraradorReporteImpl : IGeneraradorReporteImpl
    {
        #region Variables

        /// <summary>
        /// Caller-supplied parameters; this class takes ownership, since Dispose disposes them.
        /// </summary>
        private ParametrosReportes _parametros;
        /// <summary>
        /// Null until generar or generarPersonalizado has run; it holds the builder taken from the
        /// mapping and is disposed by Dispose.
        /// </summary>
        private ParametrosReporteBuilder _parametrosReporteBuilder;
        private IMappingFactory mapping = null;
        /// <summary>
        /// The default is replaced in the constructor by the name of TipoReportePersonalizado; only
        /// generarPersonalizado reads it.
        /// </summary>
        string NOMBRE_REPORTE = "Reporte_Personzalido";
        string EXTENSION = "xlsx";
        #endregion



        public GeneraradorReporteImpl(ParametrosReportes parametros)
        {
            // Null is rejected here, before the next lines read the custom report type from it.
            if (parametros == null) throw new ArgumentNullException("Los parametros del reporte no deben ser nulas");
            this._parametros = parametros;
            NOMBRE_REPORTE = parametros.TipoReportePersonalizado.ToString();
        }


        /// <summary>
        /// The parameters are disposed even though the caller created them, so the caller must not
        /// use them after this. Disposal then waits for pending finalizers and forces a full
        /// collection.
        /// </summary>
        public void Dispose()
        {
            if (this._parametros != null)
            {
                this._parametros.Dispose();
            }
            
            if (this._parametrosReporteBuilder != null)
            {
                this._parametrosReporteBuilder.Dispose();
            }
            
            GC.WaitForPendingFinalizers(); GC.Collect(GC.MaxGeneration);
        }

        /// <summary>
        /// The method either returns true or throws, because nothing in the try block sets
        /// resultado to false.
        /// </summary>
        public bool generar()
        {
            bool resultado = false;
            try
            {
                // The name has the form <kind>_ddMMyyyy_HHmmss.<ext>, taken from
                // crearNombreReporte.
                string nombreCompleto = crearNombreReporte(_parametros.TipoReportes, _parametros.TipoFormato);
                // The CIEC query catalogue gets a fixed name without a timestamp, so every run
                // targets the same file in _parametros.Path.
                if (_parametros.TipoCatalogo == TipoCatalogo.Consultas)
                {
                    nombreCompleto = "Historial_Consulta_CIEC.xlsx";
                }
                else if (_parametros.TipoReportes == TipoReportes.Catalogo)
                {
                    // The catalogues share one report kind, whose name reads EMPLEADOS: each file
                    // takes the name of its own catalogue (Cliente_…, Proveedor_…, Empleado_…).
                    nombreCompleto = nombreCompleto.Replace(_parametros.TipoReportes.ToString(), _parametros.TipoCatalogo.ToString());
                }
                    

                string FullPath = Path.Combine(_parametros.Path, nombreCompleto);
                // PathFull must be set before MappingFactory is built, because MappingFactory
                // passes _parametros.PathFull on to the comprobante factories it creates.
                this._parametros.PathFull = FullPath;
                mapping = new MappingFactory(_parametros);
                _parametrosReporteBuilder = mapping.select().get();
                // The mapping is disposed as soon as its builder has been taken; only the builder
                // is kept in the field.
                mapping.Dispose();
                if (_parametrosReporteBuilder == null)
                {
                    // This exception is caught just below and thrown again with the report kind in
                    // its message.
                    throw new ReporteadorExcepcion("No se encontró ningún compronte");
                }
                _parametrosReporteBuilder.PathFull = FullPath;
                // Only generar copies the payment-date filter; generarPersonalizado copies the
                // output format instead.
                _parametrosReporteBuilder.IsFechaPago = _parametros.IsFechaPago;
                _parametrosReporteBuilder.FechaPagoDesde = _parametros.FechaPagoDesde;
                _parametrosReporteBuilder.FechaPagoHasta = _parametros.FechaPagoHasta;

                var reporteadorSAT = ReporteadorSAT.InitializeFactories();
                var reporter =  reporteadorSAT.ExecuteCreation(_parametros.TipoReportes, _parametros);
                // create fills the writer from the builder, and save writes the result to the same
                // path the builder was given.
                reporter.create(_parametrosReporteBuilder).save(FullPath);

                // The file is launched only if save actually produced it.
                if (File.Exists(FullPath))
                {
                    Process.Start(FullPath);
                }
                resultado = true;
            }
            catch (ReporteadorExcepcion ex)
            {
                // Only the message of the inner exception is carried over; its stack trace and
                // inner exception are not kept. Other exception types leave the method unchanged.
                throw new ReporteadorExcepcion("El reporte " + _parametros.TipoReportes.ToString() + " no se pudo generar | Error: " + ex.Message + " ");
            }
            return resultado;
        }


        /// <summary>
        /// Same flow as generar, but the name comes from TipoReportePersonalizado, catalogues are
        /// not renamed, and the builder receives the format instead of the payment dates.
        /// </summary>
        public bool generarPersonalizado()
        {
            bool resultado = false;
            try
            {
                var x = "xlsx";
                // Any format other than XLSX produces a .csv name.
                if (_parametros.TipoFormato == TipoFormatoReporte.XLSX)
                {
                    x = "xlsx";
                }
                else
                {
                    x = "csv";
                }
                string nombreCompleto = NOMBRE_REPORTE.ToString() + "_" + DateTime.Now.ToString("ddMMyyyy_HHmmss") + "." + x;
                string FullPath = Path.Combine(_parametros.Path, nombreCompleto);
                this._parametros.PathFull = FullPath;


                mapping = new MappingFactory(_parametros);
                _parametrosReporteBuilder = mapping.select().get();
                mapping.Dispose();
                if (_parametrosReporteBuilder == null)
                {
                    throw new ReporteadorExcepcion("No se encontró ningún compronte");
                }
                _parametrosReporteBuilder.PathFull = FullPath;
                _parametrosReporteBuilder.TipoFormatoReporte = _parametros.TipoFormato;

                var reporteadorSAT = ReporteadorSAT.InitializeFactories();
                var reporter = reporteadorSAT.ExecuteCreation(_parametros.TipoReportes, _parametros);
                reporter.create(_parametrosReporteBuilder).save(FullPath);

                if (File.Exists(FullPath))
                {
                    Process.Start(FullPath);
                }

                resultado = true;
            }
            catch (ReporteadorExcepcion ex)
            {
                throw new ReporteadorExcepcion("El reporte " + _parametros.TipoReportes.ToString() + " no se pudo generar | Error: " + ex.Message + " ");
            }
            return resultado;
        }

        /// <summary>
        /// The name depends on DateTime.Now at second resolution, so two calls within the same
        /// second with equal arguments give the same name.
        /// </summary>
        public string crearNombreReporte(TipoReportes tipoReportes, TipoFormatoReporte tipoFormatoReporte)
        {
            string nombre = "";
            string nombreReporte = "";

            // RecepcionPagos gets a literal name; every other kind uses its enum name as text.
            if (tipoReportes == TipoReportes.RecepcionPagos)
            {
                nombre = "RecepcionPagos";
            }
            else
            {
                nombre = tipoReportes.ToString();
            }
            var x = "xlsx";
            if (tipoFormatoReporte == TipoFormatoReporte.XLSX)
            {
                x = "xlsx";
            }
            else
            {
                x = "csv";
            }


            nombreReporte = nombre.ToString() + "_" + DateTime.Now.ToString("ddMMyyyy_HHmmss") + "." + x;


            return nombreReporte;
        }
    }
}
