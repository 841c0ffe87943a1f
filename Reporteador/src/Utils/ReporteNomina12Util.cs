/*
 * Builds the column headers for payroll (Nomina 1.2) reports from a batch of per-receipt report
 * parameters. Each section (perceptions, other payments, disabilities, deductions) has up to three
 * kinds of helper. One picks the receipt with the most entries in that section, one collects a
 * single header per distinct key across all receipts, and one returns only that largest entry
 * count. All methods are static and share no state, so they can be called in any order. A null
 * list gives null, an empty header list or zero rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.src.Enum;
using Common.src.Model.Nomina._1_2;
using Common.src.Model.Nomina._1_2.Reportes;
using Reporteador.src.Parametros;

namespace Reporteador.src.Utils
{
    public class ReporteNomina12Util
    {
        /// <summary>
        /// Sorts receipts by how many perceptions they carry, highest first, and returns the top
        /// one, for example counts 2, 5, 0 give the receipt with 5. OrderByDescending is stable, so
        /// on a tie the earliest receipt in the list wins. An empty list gives null through
        /// FirstOrDefault.
        /// </summary>
        public static ParametrosReporteNomina getListEncabezadoPercepcionMaxCount(List<ParametrosReporteNomina> lista)
        {
            ParametrosReporteNomina parametrosReporte = null;
            if (lista!=null)
            {
                // Receipts with no perception node sort as zero; each element must still have a
                // non-null Nomina12, since that is dereferenced before the null-conditional
                // operators apply.
                parametrosReporte = lista.OrderByDescending(x => x.Nomina12.Percepciones?.Percepciones == null ? 0 : x.Nomina12?.Percepciones?.Percepciones?.Count()).FirstOrDefault();
            }

            return parametrosReporte;
        }
        /// <summary>
        /// Returns one header per distinct perception key found in any receipt, keyed either by
        /// internal key (Clave) or by SAT perception type, depending on tipoclaveNomina.
        /// </summary>
        public static List<PercepcionReporteModel> getListEncabezadoPercepcionGroupBy(IEnumerable<ParametrosReporteNomina> lista,
            TipoclaveNomina tipoclaveNomina)
        {
            List<PercepcionReporteModel> listaReporteConceptos=new List<PercepcionReporteModel>();
            if (lista!=null)
            {
                if (lista!=null)
                {
                    // Any value other than CLAVE_INTERNA falls to the perception-type branch.
                    if (tipoclaveNomina == TipoclaveNomina.CLAVE_INTERNA)
                    {
                        // Receipts without perceptions contribute an empty sequence instead of
                        // failing. Grouping by Clave keeps the first entry seen for each key, so
                        // receipts holding "001", "002" and again "001" yield two headers, with
                        // the concept text taken from the first "001".
                        var orderedEnumerable =lista.SelectMany(c => c.Nomina12.Percepciones?.Percepciones?.Distinct() ?? Enumerable.Empty<PercepcionModel>()).GroupBy(x => x.Clave).Select(y => new
                        {
                          Concepto = y.First(),
                          Registro = y.First(),
                        });
                        if (orderedEnumerable!=null)
                        {
                            // Only the key and concept text are copied, so the headers carry no
                            // amounts.
                            foreach (var concepto in orderedEnumerable) {
                                var reporteModel = new PercepcionReporteModel { 

                                    Clave = concepto.Concepto.Clave, 
                                    Concepto = concepto.Concepto.Concepto,
                                };
                                listaReporteConceptos.Add(reporteModel);
                                }

                        }
                    }
                    else
                    {
                        // Same flow as the internal-key branch, but grouped by TipoPercepcion, and
                        // only the type and concept text are copied into each header.
                        var orderedEnumerable = lista.SelectMany(c => c.Nomina12.Percepciones?.Percepciones?.AsParallel().Distinct() ?? Enumerable.Empty<PercepcionModel>()).GroupBy(x => x.TipoPercepcion).Select(y => new
                        {
                            Concepto = y.First(),
                            Registro = y.First(),
                        });
                        if (orderedEnumerable != null)
                        {
                            foreach (var concepto in orderedEnumerable)
                            {
                                var reporteModel = new PercepcionReporteModel {
                                    TipoPercepcion =   concepto.Concepto.TipoPercepcion, 
                                    Concepto = concepto.Concepto.Concepto,
                                };
                                listaReporteConceptos.Add(reporteModel);
                            }

                        }
                    }

                }

            }


            return listaReporteConceptos;
        }
        /// <summary>
        /// Returns the receipt with the most other-payment entries, treating a missing node as
        /// zero. A tie goes to the earliest receipt, and an empty list gives null.
        /// </summary>
        public static ParametrosReporteNomina getListEncabezadoOtrosPagosMaxCount(List<ParametrosReporteNomina> lista)
        {
            ParametrosReporteNomina parametrosReporte = null;
            if (lista!=null)
            {
                parametrosReporte = lista.OrderByDescending(x => x.Nomina12.OtrosPagos == null ? 0 : x.Nomina12.OtrosPagos.Count()).FirstOrDefault();
            }

            return parametrosReporte;
        }
        /// <summary>
        /// Builds one other-payment header per distinct TipoOtroPago across all receipts, copying
        /// the type and concept text from the first entry seen for it.
        /// </summary>
        public static List<OtroPagoModel> getListEncabezadoOtrosPagosGroupBy(IEnumerable<ParametrosReporteNomina> lista)
        {
            List<OtroPagoModel> listaReporteConceptos=new List<OtroPagoModel>();
            if (lista!=null)
            {
                // The Where step skips receipts without other payments before flattening, so
                // SelectMany never receives a null collection.
                var orderedEnumerable = lista.Where(c => c.Nomina12.OtrosPagos != null).SelectMany(c => c.Nomina12.OtrosPagos).Distinct().GroupBy(x => x.TipoOtroPago).Select(y => new
                {
                    Concepto = y.First(),
                    Registro = y.First(),
                });
                if (orderedEnumerable!=null)
                {
                    foreach (var concepto in orderedEnumerable) {
                        var reporteModel = new OtroPagoModel { 
                            TipoOtroPago = concepto.Concepto.TipoOtroPago, 
                            Concepto = concepto.Concepto.Concepto,
                        };
                        listaReporteConceptos.Add(reporteModel);
                    }

                }
            }


            return listaReporteConceptos;
        }
        /// <summary>
        /// Returns the receipt with the most disability entries, treating a missing node as zero. A
        /// tie goes to the earliest receipt, and an empty list gives null.
        /// </summary>
        public static ParametrosReporteNomina getListEncabezadoDeIncapacidadesMaxCount(List<ParametrosReporteNomina> lista)
        {
            ParametrosReporteNomina parametrosReporte = null;
            if (lista!=null)
            {
                parametrosReporte = lista.OrderByDescending(x => x.Nomina12.Incapacidades == null ? 0 : x.Nomina12.Incapacidades.Count()).FirstOrDefault();
            }

            return parametrosReporte;
        }
        /// <summary>
        /// Builds one disability header per distinct TipoIncapacidad across all receipts.
        /// </summary>
        public static List<IncapacidadModel> getListEncabezadoIncapacidadesGroupBy(IEnumerable<ParametrosReporteNomina> lista)
        {
            List<IncapacidadModel> listaReporteConceptos=new List<IncapacidadModel>();
            if (lista!=null)
            {
                var orderedEnumerable = lista.Where(c => c.Nomina12.Incapacidades != null).SelectMany(c => c.Nomina12.Incapacidades).Distinct().GroupBy(x => x.TipoIncapacidad).Select(y => new
                {
                    Concepto = y.First(),
                    Registro = y.First(),
                });
                if (orderedEnumerable!=null)
                {
                    foreach (var concepto in orderedEnumerable) {
                        // DiasIncapacidad comes from the first entry of that type, not a total, so
                        // two type "01" entries of 3 and 4 days give a header with 3.
                        var reporteModel = new IncapacidadModel 
                        { 
                            TipoIncapacidad = concepto.Concepto.TipoIncapacidad,
                            DiasIncapacidad = concepto.Concepto.DiasIncapacidad,
                        };
                        listaReporteConceptos.Add(reporteModel);
                    }

                }
            }


            return listaReporteConceptos;
        }
        /// <summary>
        /// Returns the receipt with the most deductions; the count is read from the DeduccionModel
        /// collection inside the Deducciones node, and a missing node counts as zero.
        /// </summary>
        public static ParametrosReporteNomina getListEncabezadoDeduccionesMaxCount(List<ParametrosReporteNomina> lista)
        {
            ParametrosReporteNomina parametrosReporte =null;
            if (lista!=null)
            {
                parametrosReporte = lista.OrderByDescending(x => x.Nomina12.Deducciones == null ? 0 : x.Nomina12.Deducciones.DeduccionModel.Count()).FirstOrDefault();
            }

            return parametrosReporte;
        }
        /// <summary>
        /// Returns one deduction header per distinct key, by internal Clave when tipoclaveNomina is
        /// CLAVE_INTERNA and by TipoDeduccion otherwise.
        /// </summary>
        public static List<DeduccionModel> getListEncabezadoDeduccionGroupBy(IEnumerable<ParametrosReporteNomina> lista,
            TipoclaveNomina tipoclaveNomina)
        {
            List<DeduccionModel> listaReporteConceptos=new List<DeduccionModel>();
            if (lista!=null)
            {
                if (lista!=null)
                {
                    if (tipoclaveNomina == TipoclaveNomina.CLAVE_INTERNA)
                    {
                        // A null Deducciones node, or a null collection inside it, is replaced by
                        // an empty sequence, so receipts without deductions add no headers.
                        var orderedEnumerable =lista.SelectMany(c => c.Nomina12.Deducciones?.DeduccionModel ?? Enumerable.Empty<DeduccionModel>()).Distinct().GroupBy(x => x.Clave).Select(y => new
                        {
                          Concepto = y.First(),
                          Registro = y.First(),
                        });
                        foreach (var concepto in orderedEnumerable) {
                            var reporteModel = new DeduccionModel { 
                                Clave = concepto.Concepto.Clave, 
                                Concepto = concepto.Concepto.Concepto,
                            };
                            listaReporteConceptos.Add(reporteModel);
                        }
                    }
                    else
                    {
                        // Grouping by TipoDeduccion merges deductions with different internal keys
                        // but the same type into one header, whose concept text comes from the
                        // first one seen.
                        var orderedEnumerable = lista.SelectMany(c => c.Nomina12.Deducciones?.DeduccionModel ?? Enumerable.Empty<DeduccionModel>()).Distinct().GroupBy(x => x.TipoDeduccion).Select(y => new
                        {
                            Concepto = y.First(),
                            Registro = y.First(),
                        });
                        foreach (var concepto in orderedEnumerable) {
                            var reporteModel = new DeduccionModel { 
                                TipoDeduccion = concepto.Concepto.TipoDeduccion, 
                                Concepto = concepto.Concepto.Concepto,
                            };
                            listaReporteConceptos.Add(reporteModel);
                        }
                    }

                }

            }


            return listaReporteConceptos;
        }
        /// <summary>
        /// Returns the largest number of perceptions on any one receipt, for example counts 2, 5
        /// and 0 give 5. A null or empty list gives 0, and so does a batch where no receipt has a
        /// perception node.
        /// </summary>
        public static int selectMaxCountNomina12Percepciones(List<ParametrosReporteNomina> lista)
        {
            int value = 0;
            if (lista != null)
            {
                if (lista.Count > 0)
                {
                    // The sort puts a receipt with a perception node first whenever any exists, so
                    // the null check below is false only when every receipt lacks one.
                    ParametrosReporteNomina parametros = lista.OrderByDescending(x => x.Nomina12.Percepciones == null ? 0 : x.Nomina12.Percepciones.Percepciones.Count()).FirstOrDefault();
                    if (parametros.Nomina12.Percepciones != null)
                    {
                        value = parametros.Nomina12.Percepciones.Percepciones.Count();
                    }
                }
            }
            return value;
        }
        /// <summary>
        /// Returns the largest number of other-payment entries on one receipt, or 0 for a null or
        /// empty list or when no receipt has any.
        /// </summary>
        public static int selectMaxCountNomina12OTrosPagos(List<ParametrosReporteNomina> lista)
        {
            int value = 0;
            if (lista != null)
            {
                if (lista.Count > 0)
                {
                    ParametrosReporteNomina parametros = lista.OrderByDescending(x => x.Nomina12.OtrosPagos == null ? 0 : x.Nomina12.OtrosPagos.Count()).FirstOrDefault();
                    if (parametros.Nomina12.OtrosPagos != null)
                    {
                        value = parametros.Nomina12.OtrosPagos.Count();
                    }
                }
            }
            return value;
        }
        /// <summary>
        /// Returns the largest deduction count on one receipt, read from the DeduccionModel
        /// collection inside the Deducciones node, or 0 when the list is null or empty or no
        /// receipt has deductions.
        /// </summary>
        public static int selectMaxCountNomina12ODeducciones(List<ParametrosReporteNomina> lista)
        {
            int value = 0;
            if (lista != null)
            {
                if (lista.Count > 0)
                {
                    ParametrosReporteNomina parametros = lista.OrderByDescending(x => x.Nomina12.Deducciones == null ? 0 : x.Nomina12.Deducciones.DeduccionModel.Count()).FirstOrDefault();
                    if (parametros.Nomina12.Deducciones != null)
                    {
                        value = parametros.Nomina12.Deducciones.DeduccionModel.Count();
                    }
                }
            }
            return value;
        }
        /// <summary>
        /// Returns the largest number of disability entries on one receipt, or 0 for a null or
        /// empty list or when no receipt has any.
        /// </summary>
        public static int selectMaxCountNomina12Incapacidades(List<ParametrosReporteNomina> lista)
        {
            int value = 0;
            if (lista != null)
            {
                if (lista.Count > 0)
                {

                    // Picks the receipt with the most disabilities; the count is then read again
                    // from that receipt rather than kept from the sort key.
                    ParametrosReporteNomina parametros = lista.OrderByDescending(x => x.Nomina12.Incapacidades == null ? 0 : x.Nomina12.Incapacidades.Count()).FirstOrDefault();
                    if (parametros.Nomina12.Incapacidades != null)
                    {
                        value = parametros.Nomina12.Incapacidades.Count();
                    }
                }
            }
            return value;
        }
    }
}
