/*
 * Holds the data of a third party: a version, a name and an RFC as plain strings, plus separate
 * lists of transferred and withheld Impuesto entries. The text getters pass their values through
 * CFDIUtils.cleanInput, which strips quotes, braces and semicolons, turns commas into spaces and
 * maps null to an empty string.
 */
using CFDI.src.Utils;
using System;
using System.Collections.Generic;

namespace CFDI.src
{
    public class PorCuentadeTerceros
    {
        private String version;
        private String nombre;
        private String rfc;

        private List<Impuesto> impuestosTrasladados;
        private List<Impuesto> impuestosRetenidos;

        /// <summary>
        /// Both lists start empty, so the add methods and the list getters never meet a null list.
        /// </summary>
        public PorCuentadeTerceros()
        {
            this.impuestosRetenidos = new List<Impuesto>();
            this.impuestosTrasladados = new List<Impuesto>();
        }

        /// <summary>
        /// Null is rejected with a plain Exception. Duplicates are accepted and kept in the order
        /// they were added.
        /// </summary>
        public void addTrasladado(Impuesto impuestoTrasladado)
        {
            if (impuestoTrasladado == null) {
                throw new Exception("El menos un impuesto Trasladado debé tener");
            }
            impuestosTrasladados.Add(impuestoTrasladado);
        }

        public void addRetenido(Impuesto impuestoRenido) {
            if (impuestoRenido == null) {
                throw new Exception("El menos un impuesto Retenido debé tener...");
            }
            impuestosRetenidos.Add(impuestoRenido);
        }

        public String getRFC() {
            return CFDIUtils.cleanInput(this.rfc);
        }

        public void setRFC(String rfc) {
            this.rfc = rfc;
        }

        public String getNombre() {
            return CFDIUtils.cleanInput(this.nombre);
        }

        public void setNombre(string nombre) {
            this.nombre = nombre;
        }

        public String getVersion() {
            return CFDIUtils.cleanInput(this.version);
        }

        public void setVersion(String version) {
            this.version = version;
        }

        /// <summary>
        /// Returns the field itself, so a caller that changes the returned list changes this
        /// object's list.
        /// </summary>
        public List<Impuesto> getTrasladados() {
            return impuestosTrasladados;
        }

        public List<Impuesto> getRetenidos() {
            return impuestosRetenidos;
        }

    }
}
