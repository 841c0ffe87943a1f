/*
 * Derives report layout data from a list of ParametrosReporteNomina entries, each holding a
 * Nomina11 payroll record with earnings, deductions, overtime and disability lists. The MaxCount
 * methods rank the entries by the length of one of those lists and return the entry with the
 * longest one. The selectMaxCount methods return that length as an int instead. The GroupBy
 * methods flatten one list across every entry and keep one template line per distinct key, in the
 * order each key first appears. The methods are static and share no state, and a null input list
 * yields null, an empty list or zero.
 */
using Common.src.Enum;
using Common.src.Model.Nomina._1_1;
using Reporteador.src.Parametros;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Reporteador.src.Utils
{
    public class ReporteNomina11Util
    {
        /// <summary>
        /// Returns the entry with the most earnings lines, or null when lista is null or empty.
        /// OrderByDescending is stable, so the earliest entry wins a tie: counts 2, 5, 5 return the
        /// second entry.
        /// </summary>
        public static ParametrosReporteNomina getListEncabezadoPercepcionMaxCount(List<ParametrosReporteNomina> lista)
        {
            // An entry with no earnings block or no inner list ranks as zero, so when no entry has
            // earnings the first entry is returned.
            var encabezadoMaxCount = lista == null ? null : lista.OrderByDescending(x => x.Nomina11.Percepciones?.Percepciones == null ? 0 : x.Nomina11.Percepciones.Percepciones.Count).FirstOrDefault();

            return encabezadoMaxCount;
        }

        /// <summary>
        /// Builds one header per distinct earnings key across all entries. It groups by Clave when
        /// tipoclaveNomina is CLAVE_INTERNA and by TipoPercepcion for any other value.
        /// </summary>
        public static List<PercepcionModel> getListEncabezadoPercepcionGroupBy(IEnumerable<ParametrosReporteNomina> lista, TipoclaveNomina tipoclaveNomina)
        {
            List<PercepcionModel> listEncabezadoPercepcionGroupBy = new List<PercepcionModel>();

            // Receipts with no payroll complement, no earnings block or no inner list add nothing,
            // so the flattened sequence holds only real earnings lines.
            var percepciones = lista == null ? null : lista.SelectMany(x => x.Nomina11?.Percepciones?.Percepciones ?? Enumerable.Empty<PercepcionModel>());

            // percepciones is null only when lista is null; an empty lista passes through and
            // yields no headers.
            if (percepciones != null)
            {
                if (tipoclaveNomina == TipoclaveNomina.CLAVE_INTERNA)
                {
                    // GroupBy keeps groups in first-appearance order, and y.First() is the
                    // earliest line with that key. Example: keys A, B, A give headers A then B,
                    // with A's Concepto taken from the first A line.
                    var listEncabezadoPercepcionGroup = percepciones.GroupBy(x => x.Clave).Select(y => new { Concepto = y.First(), detalles = y.First() });

                    if (listEncabezadoPercepcionGroup != null)
                    {
                        foreach (var grupo in listEncabezadoPercepcionGroup)
                        {
                            // Only the key and Concepto are copied into the header; the other
                            // fields of the source line are not carried over.
                            PercepcionModel percepcionModel = new PercepcionModel();
                            percepcionModel.Clave = grupo.Concepto.Clave;
                            percepcionModel.Concepto = grupo.Concepto.Concepto;
                            listEncabezadoPercepcionGroupBy.Add(percepcionModel);
                        }
                    }
                }
                else
                {
                    // With TipoPercepcion as the key, lines with different Clave but equal
                    // TipoPercepcion share one header, labelled by the first line's Concepto.
                    var listEncabezadoPercepcionGroup = percepciones.GroupBy(x => x.TipoPercepcion).Select(y => new { Concepto = y.First(), detalles = y.First() });

                    if (listEncabezadoPercepcionGroup != null)
                    {
                        foreach (var grupo in listEncabezadoPercepcionGroup)
                        {
                            PercepcionModel percepcionModel = new PercepcionModel();
                            percepcionModel.TipoPercepcion = grupo.Concepto.TipoPercepcion;
                            percepcionModel.Concepto = grupo.Concepto.Concepto;
                            listEncabezadoPercepcionGroupBy.Add(percepcionModel);
                        }
                    }
                }
            }

            // Never null: a null or empty input returns an empty list.
            return listEncabezadoPercepcionGroupBy;
        }

        /// <summary>
        /// Ranks entries by their number of overtime lines, with a null HorasExtras counting as
        /// zero; a tie goes to the earliest entry.
        /// </summary>
        public static ParametrosReporteNomina getListEncabezadoHorasExtraMaxCount(List<ParametrosReporteNomina> lista)
        {
            var encabezadoMaxCounto = lista == null ? null : lista.OrderByDescending(x => x.Nomina11.HorasExtras == null ? 0 : x.Nomina11.HorasExtras.Count).FirstOrDefault();

            return encabezadoMaxCounto;
        }

        /// <summary>
        /// Builds one overtime template per distinct TipoHoras across all entries, in
        /// first-appearance order; a null lista gives an empty list.
        /// </summary>
        public static List<HorasExtraModel> getListEncabezadoHorasExtrasGroupBy(IEnumerable<ParametrosReporteNomina> lista)
        {
            var HorasExtra = new List<HorasExtraModel>();

            var horasExtra = lista == null ? null : lista.SelectMany(x => x.Nomina11?.HorasExtras ?? Enumerable.Empty<HorasExtraModel>());
            if (horasExtra != null)
            {
                var horasExtraGroup = horasExtra.GroupBy(x => x.TipoHoras).Select(y => new { Concepto = y.First(), detalles = y.First() });
                if (horasExtraGroup != null)
                {
                    foreach (var grupo in horasExtraGroup)
                    {
                        HorasExtraModel horasExtraModel = new HorasExtraModel();
                        horasExtraModel.TipoHoras = grupo.Concepto.TipoHoras;
                        // Dias, HoraExtra and ImportePagado come from the first line of each type
                        // and are not summed. Two lines of one type with 2 and 3 days yield a
                        // single template with 2 days.
                        horasExtraModel.Dias = grupo.Concepto.Dias;
                        horasExtraModel.HoraExtra = grupo.Concepto.HoraExtra;
                        horasExtraModel.ImportePagado = grupo.Concepto.ImportePagado;
                        HorasExtra.Add(horasExtraModel);
                    }
                }
            }

            return HorasExtra;
        }

        /// <summary>
        /// Returns the entry with the most disability lines, a null Incapacidades counting as zero,
        /// or null when lista is null or empty.
        /// </summary>
        public static ParametrosReporteNomina getListEncabezadoDeIncapacidadesMaxCount(List<ParametrosReporteNomina> lista)
        {
            var encabezadoMaxCounto = lista == null ? null : lista.OrderByDescending(x => x.Nomina11.Incapacidades == null ? 0 : x.Nomina11.Incapacidades.Count).FirstOrDefault();

            return encabezadoMaxCounto;
        }

        /// <summary>
        /// Builds one template per distinct TipoIncapacidad across all entries, in the order each
        /// type first appears.
        /// </summary>
        public static List<IncapacidadModel> getListEncabezadoIncapacidadesGroupBy(IEnumerable<ParametrosReporteNomina> lista)
        {
            var Incapacidad = new List<IncapacidadModel>();

            var incapacidades = lista == null ? null : lista.SelectMany(x => x.Nomina11?.Incapacidades ?? Enumerable.Empty<IncapacidadModel>());
            if (incapacidades != null)
            {
                var incapacidadesGroup = incapacidades.GroupBy(x => x.TipoIncapacidad).Select(y => new { Concepto = y.First(), detalles = y.First() });
                if (incapacidadesGroup != null)
                {
                    foreach (var grupo in incapacidadesGroup)
                    {
                        IncapacidadModel incapacidadModel = new IncapacidadModel();
                        incapacidadModel.TipoIncapacidad = grupo.Concepto.TipoIncapacidad;
                        // DiasIncapacidad is the first matching line's value, not a total across
                        // entries.
                        incapacidadModel.DiasIncapacidad = grupo.Concepto.DiasIncapacidad;
                        Incapacidad.Add(incapacidadModel);
                    }
                }
            }

            return Incapacidad;
        }

        public static ParametrosReporteNomina getListEncabezadoDeduccionesMaxCount(List<ParametrosReporteNomina> lista)
        {
            // A null Deducciones block ranks as zero deduction lines; ties go to the earliest
            // entry.
            var encabezadoMaxCounto = lista == null ? null : lista.OrderByDescending(x => x.Nomina11.Deducciones == null ? 0 : x.Nomina11.Deducciones.Deducciones.Count).FirstOrDefault();

            return encabezadoMaxCounto;
        }

        /// <summary>
        /// Builds one header per distinct deduction key, mirroring the earnings version. It groups
        /// by Clave for CLAVE_INTERNA and by TipoDeduccion for any other value.
        /// </summary>
        public static List<DeduccionModel> getListEncabezadoDeduccionGroupBy(IEnumerable<ParametrosReporteNomina> lista, TipoclaveNomina tipoclaveNomina)
        {
            List<DeduccionModel> listEncabezadoDeduccionGroupBy = new List<DeduccionModel>();

            var deducciones = lista == null ? null : lista.SelectMany(x => x.Nomina11?.Deducciones?.Deducciones ?? Enumerable.Empty<DeduccionModel>());
            if (deducciones != null)
            {
                if (tipoclaveNomina == TipoclaveNomina.CLAVE_INTERNA)
                {
                    var listEncabezadoPercepcionGroup = deducciones.GroupBy(x => x.Clave).Select(y => new { Concepto = y.First(), detalles = y.First() });
                    // Each header copies only the key and Concepto of the first line with that
                    // key, in first-appearance order.
                    foreach (var grupo in listEncabezadoPercepcionGroup)
                    {
                        DeduccionModel deduccionModel = new DeduccionModel();
                        deduccionModel.Clave = grupo.Concepto.Clave;
                        deduccionModel.Concepto = grupo.Concepto.Concepto;
                        listEncabezadoDeduccionGroupBy.Add(deduccionModel);
                    }
                }
                else
                {
                    var listEncabezadoPercepcionGroup = deducciones.GroupBy(x => x.TipoDeduccion).Select(y => new { Concepto = y.First(), detalles = y.First() });
                    foreach (var grupo in listEncabezadoPercepcionGroup)
                    {
                        DeduccionModel deduccionModel = new DeduccionModel();
                        deduccionModel.TipoDeduccion = grupo.Concepto.TipoDeduccion;
                        deduccionModel.Concepto = grupo.Concepto.Concepto;
                        listEncabezadoDeduccionGroupBy.Add(deduccionModel);
                    }
                }
            }

            return listEncabezadoDeduccionGroupBy;
        }

        /// <summary>
        /// Returns the length of the longest earnings list, or 0 when lista is null or empty or
        /// when the top-ranked entry has no earnings block. Example: counts 1, 4, 0 return 4.
        /// </summary>
        public static int selectMaxCountNomina11Percepciones(List<ParametrosReporteNomina> lista)
        {
            int maxCountNomina11Percepciones = 0;
            if (lista != null)
            {
                // With at least one entry, FirstOrDefault returns an entry rather than null, and
                // the lines below dereference it.
                if (lista.Count > 0)
                {
                    var parametrosReporteNomina = lista.OrderByDescending(x => x.Nomina11.Percepciones == null ? 0 : x.Nomina11.Percepciones.Percepciones.Count).FirstOrDefault();
                    // The top-ranked entry has the longest list, so its count is the maximum; a
                    // null block there means no entry had a block with lines counted.
                    if (parametrosReporteNomina.Nomina11.Percepciones != null)
                    {
                        maxCountNomina11Percepciones = parametrosReporteNomina.Nomina11.Percepciones.Percepciones.Count();
                    }
                }
            }
            return maxCountNomina11Percepciones;
        }

        /// <summary>
        /// Returns the length of the longest HorasExtras list, or 0 when lista is null or empty or
        /// the top entry has no overtime list.
        /// </summary>
        public static int selectMaxCountNomina11HorasExtras(List<ParametrosReporteNomina> lista)
        {
            int maxCountNomina11HorasExtras = 0;
            if (lista != null)
            {
                if (lista.Count > 0)
                {
                    var parametrosReporteNomina = lista.OrderByDescending(x => x.Nomina11.HorasExtras == null ? 0 : x.Nomina11.HorasExtras.Count).FirstOrDefault();
                    if (parametrosReporteNomina.Nomina11.HorasExtras != null)
                    {
                        maxCountNomina11HorasExtras = parametrosReporteNomina.Nomina11.HorasExtras.Count();
                    }
                }
            }
            return maxCountNomina11HorasExtras;
        }
        /// <summary>
        /// Returns the length of the longest deduction list, taken from the top-ranked entry's
        /// Deducciones.Deducciones, or 0 when lista is null or empty or that entry has no
        /// deductions block.
        /// </summary>
        public static int selectMaxCountNomina11ODeducciones(List<ParametrosReporteNomina> lista)
        {
            int maxCountNomina11HorasExtras = 0;
            if (lista != null)
            {
                if (lista.Count > 0)
                {
                    var parametrosReporteNomina = lista.OrderByDescending(x => x.Nomina11.Deducciones == null ? 0 : x.Nomina11.Deducciones.Deducciones.Count).FirstOrDefault();
                    if (parametrosReporteNomina.Nomina11.Deducciones != null)
                    {
                        maxCountNomina11HorasExtras = parametrosReporteNomina.Nomina11.Deducciones.Deducciones.Count();
                    }
                }
            }
            return maxCountNomina11HorasExtras;
        }

        /// <summary>
        /// Returns the length of the longest Incapacidades list, or 0 when lista is null or empty
        /// or the top entry has none. Example: counts 0, 2, 2 return 2.
        /// </summary>
        public static int selectMaxCountNomina11Incapacidades(List<ParametrosReporteNomina> lista)
        {
            int maxCountNomina11Incapacidades = 0;
            if (lista != null)
            {
                if (lista.Count > 0)
                {
                    var parametrosReporteNomina = lista.OrderByDescending(x => x.Nomina11.Incapacidades == null ? 0 : x.Nomina11.Incapacidades.Count).FirstOrDefault();
                    if (parametrosReporteNomina.Nomina11.Incapacidades != null)
                    {
                        maxCountNomina11Incapacidades = parametrosReporteNomina.Nomina11.Incapacidades.Count();
                    }
                }
            }
            return maxCountNomina11Incapacidades;
        }
    }
}
