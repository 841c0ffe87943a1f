/*
 * Groups related documents under one relation type. The constructor creates an empty list. Entries
 * are appended one at a time, and null entries are rejected. The list is also a public field, and
 * the getter returns that same list, so callers can change it directly.
 */
using CFDI.src.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace CFDI.src
{
    public class CFDIRelacionados
    {
        private string tipoRelacion;
        public List<CFDIRelacionado> listCFDIRelacionado;

        public CFDIRelacionados() {
            listCFDIRelacionado = new List<CFDIRelacionado>();

        }

        public string uuid { get; set; }
        public string getTipoRelacion()
        {
            return tipoRelacion;
        }

        public void setTipoRelacion(string tipoRelacion)
        {
            this.tipoRelacion = tipoRelacion;
        }

        /// <summary>
        /// Duplicates are accepted, because List.Add does not check them with
        /// CFDIRelacionado.Equals. An entry with a matching UUID is added again.
        /// </summary>
        public void addCFDIRelacionado(CFDIRelacionado cfdiRelacionado_)
        {
            if (cfdiRelacionado_ == null) {
                throw new Exception("Se debé agregar al menos un CFDIRelacionado...");
            }
            listCFDIRelacionado.Add(cfdiRelacionado_);

        }

        /// <summary>
        /// The null check matters because the public field can be set to null from outside. In that
        /// case the count is 0 rather than an exception.
        /// </summary>
        public int countCFDIRelacionado() {
            int size = 0;

            if (getCFDIRelacionado() != null) {
                size = getCFDIRelacionado().Count();
            }
            
            return size;
        }
        /// <summary>
        /// Returns the live list, not a copy, so adding to it here skips the null check in
        /// addCFDIRelacionado.
        /// </summary>
        public List<CFDIRelacionado> getCFDIRelacionado()
        {
            return listCFDIRelacionado;
        }


        

    }

}
