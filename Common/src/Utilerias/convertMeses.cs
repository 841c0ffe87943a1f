/*
 * Provides month arithmetic: counting whole months between two dates and listing first-of-month
 * dates from 2011 onward in whole-year blocks. The DifferenceInMonth property stores a count that
 * neither method reads, so callers pass the count to calcularListaMeses themselves.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

namespace Common.src.Utilerias
{
    public class convertMeses
    {
        private int prop_DifferenceInMonth;

        public int GetMonthsBetween(DateTime from, DateTime to)
        {
            // Sets the calling thread's culture to es-MX as a lasting side effect. The arithmetic
            // below does not depend on it.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("es-MX");

            if (from > to) return GetMonthsBetween(to, from);

            // Counts calendar-month boundaries, then drops one if the end day has not reached the
            // start day. From the 31st of January to the 28th of February in a non-leap year,
            // monthDiff is 1, but 28 < 31, so the result is 0. The 15th of January to the 20th of
            // March gives 2.
            var monthDiff = Math.Abs((to.Year * 12 + (to.Month - 1)) - (from.Year * 12 + (from.Month - 1)));

            if (from.AddMonths(monthDiff) > to || to.Day < from.Day)
            {
                return monthDiff - 1;
            }
            else
            {
                return monthDiff;
            }
        }

        public List<DateTime> calcularListaMeses(int DifferenceInMonth)
        {
            List<DateTime> ListaMese = new List<DateTime>();
            int anio = 2011;
            // Each outer pass adds a whole year of dates, each on day 1 at 12:59 local time. A
            // year other than the current one adds twelve months, and the current year adds months
            // 1 through the current month. i rises once per month added, and i-- offsets the
            // loop's own i++. With 0 or 11 the list holds the twelve months of 2011, 12 starts a
            // second year, and a negative count returns an empty list.
            for (int i = 0; i <= DifferenceInMonth; i++)
            {
                if (anio.ToString().Equals(string.Format(DateTime.Now.ToString("yyyy"))))
                {
                    String mesActual = string.Format(DateTime.Now.ToString("MM"));

                    int mesActual2 = Convert.ToInt16(mesActual);

                    for (int mes = 1; mes <= mesActual2; mes++)
                    {
                        DateTime mesnew = new DateTime(anio, mes, 1, 12, 59, 0, DateTimeKind.Local);
                        ListaMese.Add(mesnew);
                        i++;
                    }
                }
                else
                {
                    for (int mes = 1; mes <= 12; mes++)
                    {
                        DateTime mesnew = new DateTime(anio, mes, 1, 12, 59, 0, DateTimeKind.Local);
                        ListaMese.Add(mesnew);
                        i++;
                    }
                }
                anio++;
                i--;
            }
            return ListaMese;
        }

        public int DifferenceInMonth
        {
            get { return prop_DifferenceInMonth; }
            set
            {
                prop_DifferenceInMonth = value;

            }
        }
    }
}
