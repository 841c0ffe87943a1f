/*
 * Returns "EMITIDA" or "RECIBIDA" depending on whether the single company matching either RFC is
 * the emisor or the receptor. It returns an empty string when any argument is null or when zero or
 * several companies match.
 */
using Common.src.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common.src.Utilerias
{
  public class MovimientoLocalUtils
  {
    public static string ObtenerTipoMovimientoLocal(IEnumerable<EmpresaModel> Empresas, String rfcEmisor, String rfcReceptor)
    {
      string tipoMovimiento = "";
      IEnumerable<EmpresaModel> emp;
      if (Empresas != null && rfcEmisor != null && rfcReceptor != null)
      {
        emp = Empresas.Where(s => s.RFC == rfcEmisor || s.RFC == rfcReceptor);

        // If rfcEmisor equals rfcReceptor, one company matches and the emisor check runs first,
        // giving "EMITIDA".
        if (emp.Count() > 1)
        {
          tipoMovimiento = "";
        }
        else if (emp.Count() == 0)
        {
          tipoMovimiento = "";
        }
        else
        {
          foreach (EmpresaModel empresaItem in emp)
          {
            if (empresaItem.RFC == rfcEmisor.ToUpper().ToString())
            {
              tipoMovimiento = "EMITIDA";
            }
            else if (empresaItem.RFC == rfcReceptor.ToUpper().ToString())
            {
              tipoMovimiento = "RECIBIDA";
            }
          }
        }
      }
      return tipoMovimiento;
    }
  }
}
