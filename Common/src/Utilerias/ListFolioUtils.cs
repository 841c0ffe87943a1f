/*
 * Splits a list into consecutive chunks of at most a given size, keeping the original order. There
 * is one overload for strings and one for ComprobanteModel, and both run the same loop.
 */
using Common.src.Model;
using System;
using System.Collections.Generic;

namespace Common.src.Utilerias {
    public class ListFolioUtils {
        //obtener lista de folio de lista exportacion contableArchivos
        public static List<List<string>> dividirListaFolio(List<string> list, int numeroMax) {
            // A size of zero would never advance the loop index, so sizes below 1 are rejected
            // before any work.
            if (numeroMax <= 0)
            {
                throw new ArgumentException("numero max debe ser mayor que 0.");
            }

            List<List<string>> listFinal = new List<List<string>>();
            
            for (int i = 0; i < list.Count;)
            {
                // The last chunk takes whatever remains: 7 items with size 3 give chunks of 3, 3
                // and 1.
                int length = ((list.Count - i) > numeroMax) ? numeroMax : (list.Count - i);
                // GetRange returns a new list, so adding to or removing from a chunk leaves the
                // input list unchanged.
                listFinal.Add(list.GetRange(i, length));
                i += numeroMax;
            }

            return listFinal;
        }

        public static List<List<ComprobanteModel>> dividirListaComprobanteModel(List<ComprobanteModel> list, int numeroMax) {
            if (numeroMax <= 0) {
                throw new ArgumentException("numero max debe ser mayor que 0.");
            }

            List<List<ComprobanteModel>> listFinal = new List<List<ComprobanteModel>>();

            // Same chunking as the string overload; an empty input gives an empty outer list,
            // never an empty chunk.
            for (int i = 0; i < list.Count;) {
                int length = ((list.Count - i) > numeroMax) ? numeroMax : (list.Count - i);
                listFinal.Add(list.GetRange(i, length));
                i += numeroMax;
            }

            return listFinal;
        }
    }
}
