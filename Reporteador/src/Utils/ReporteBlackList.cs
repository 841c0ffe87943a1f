/*
 * Finds, across a list of blacklist parameter objects, the one whose contributor holds the most
 * child records of a given kind: Creditos, Locaalizaciones or OperacionesInexistentes. Each kind
 * has a pair of static methods. One method returns the winning object itself. The other returns
 * only that object's child count, which the existing comments say builds the body block of a
 * table. Both methods of a pair rank items by the same descending count, and a null child list
 * counts as zero.
 */
using System.Collections.Generic;
using System.Linq;
using Reporteador.src.Parametros;

namespace Reporteador.src.Utils
{
    public class ReporteBlackList
    {
        public static ParametrosBlackList selectMaxCountBlackListCreditos(List<ParametrosBlackList> lista)
        {
            // Stays null when the list is null or empty.
            ParametrosBlackList valorARetornar = null;

            if (lista != null)
            {
                if (lista.Count > 0)
                {
                    // OrderByDescending is stable, so a tie goes to the earliest item: counts 2,
                    // 5, 5 return the second item. A null Creditos ranks as 0.
                    valorARetornar = lista.OrderByDescending(x => (x.Contribuyentes.Creditos == null ? 0 : x.Contribuyentes.Creditos.Count)).FirstOrDefault();
                }
            }

            return valorARetornar;
        }

        public static int selectMaxCountIntBlackListCreditosBody(List<ParametrosBlackList> lista)
        {
            int numRegistros = 0;

            // An empty list needs no separate check here, because FirstOrDefault yields null and
            // the count stays 0.
            if (lista != null)
            {
                //armo mi bloque para el body de la tabla
                ParametrosBlackList param = lista.OrderByDescending(x => (x.Contribuyentes.Creditos == null ? 0 : x.Contribuyentes.Creditos.Count)).FirstOrDefault();

                // The winner's list is still null when every item's list is null, so the result
                // falls back to 0.
                if (param != null && param.Contribuyentes.Creditos != null)
                {
                    numRegistros = param.Contribuyentes.Creditos.Count();
                }
            }

            return numRegistros;
        }

        public static ParametrosBlackList selectMaxCountBlackListNoLocalizados(List<ParametrosBlackList> lista)
        {
            ParametrosBlackList valorARetornar = null;

            if (lista != null)
            {
                if (lista.Count > 0)
                {
                    // Uses the same ranking as for Creditos, applied to Locaalizaciones.
                    valorARetornar = lista.OrderByDescending(x => (x.Contribuyentes.Locaalizaciones == null ? 0 : x.Contribuyentes.Locaalizaciones.Count)).FirstOrDefault();
                }
            }

            return valorARetornar;
        }

        public static int selectMaxCountIntBlackListNoLocalizadosBody(List<ParametrosBlackList> lista)
        {
            int numRegistros = 0;

            if (lista != null)
            {
                //armo mi bloque para el body de la tabla
                ParametrosBlackList param = lista.OrderByDescending(x => (x.Contribuyentes.Locaalizaciones == null ? 0 : x.Contribuyentes.Locaalizaciones.Count)).FirstOrDefault();

                if (param != null && param.Contribuyentes.Locaalizaciones != null)
                {
                    numRegistros = param.Contribuyentes.Locaalizaciones.Count();
                }
            }

            return numRegistros;
        }

        public static ParametrosBlackList selectMaxCountBlackListOperacionesInexistentes(List<ParametrosBlackList> lista)
        {
            ParametrosBlackList valorARetornar = null;

            if (lista != null)
            {
                if (lista.Count > 0)
                {
                    // Uses the same ranking, applied to OperacionesInexistentes.
                    valorARetornar = lista.OrderByDescending(x => (x.Contribuyentes.OperacionesInexistentes == null ? 0 : x.Contribuyentes.OperacionesInexistentes.Count)).FirstOrDefault();
                }
            }

            return valorARetornar;
        }

        public static int selectMaxCountIntBlackListOperacionesInexistentesBody(List<ParametrosBlackList> lista)
        {
            int numRegistros = 0;

            if (lista != null)
            {
                //armo mi bloque para el body de la tabla
                ParametrosBlackList param = lista.OrderByDescending(x => (x.Contribuyentes.OperacionesInexistentes == null ? 0 : x.Contribuyentes.OperacionesInexistentes.Count)).FirstOrDefault();

                // The result is the size of the largest OperacionesInexistentes list, or 0 when
                // none exists.
                if (param != null && param.Contribuyentes.OperacionesInexistentes != null)
                {
                    numRegistros = param.Contribuyentes.OperacionesInexistentes.Count();
                }
            }

            return numRegistros;
        }
    }
}
