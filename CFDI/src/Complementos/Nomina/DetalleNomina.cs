/*
 * Holds one payroll line item: its type, key and concept text, taxed and exempt amounts, optional
 * linked AccionesTitulo, SubsidioEmpleo and CompensacionSaldo objects, and a list of HoraExtra
 * entries. Values go in through setters and come out through getters. The key and concept are
 * stored as given and passed through cleanInput on every read. Equals and GetHashCode compare the
 * scalar fields by value and the linked objects by reference, and they leave out uuid and the
 * overtime list.
 */
using CFDI.src.Utils;
using System;
using System.Collections.Generic;

namespace CFDI.src.Complementos.Nomina
{
    public class DetalleNomina
    {
        public string uuid { get; set; }
        private string tipo;
        private string clave;
        private string concepto;
        private double importeGravado;
        private double importeExento;
        private AccionesTitulo accionesTitulo;
        private List<HoraExtra> horasExtras;
        private SubsidioEmpleo subsidioEmpleo;
        private CompensacionSaldo compensacionSaldo;

        /// <summary>
        /// The overtime list is created here and the class never reassigns it, so addHoraExtra and
        /// getHoraExtra never meet a null list.
        /// </summary>
        public DetalleNomina() => horasExtras = new List<HoraExtra>();

        public void addHoraExtra(HoraExtra horaExtra)
        {
            if (horaExtra == null)
            {
                throw new Exception("Se debé agregar al menos una Hora Extra...");
            }
            horasExtras.Add(horaExtra);
        }

        /// <summary>
        /// Returns the live list, so entries added through it bypass the null check in
        /// addHoraExtra.
        /// </summary>
        public List<HoraExtra> getHoraExtra()
        {
            return horasExtras;
        }

        public void setAccionesTitulo(AccionesTitulo accionesTitulo)
        {
            this.accionesTitulo = accionesTitulo;
        }

        public AccionesTitulo getAccionesTitulo()
        {
            return accionesTitulo;
        }

        public void setClave(string clave)
        {
            this.clave = clave;
        }

        /// <summary>
        /// cleanInput runs on each call, while the raw value stays in the field and is what Equals
        /// and GetHashCode use.
        /// </summary>
        public string getClave() => clave.cleanInput();

        public void setTipo(string tipo)
        {
            this.tipo = tipo;
        }

        public string getTipo() => tipo;

        public void setConcepto(string concepto)
        {
            this.concepto = concepto;
        }

        public string getConcepto() => concepto.cleanInput();

        public void setImporeGravado(double importeGravado)
        {
            // isMayorACero runs before the assignment, so if it throws, the field keeps its
            // previous amount.
            importeGravado.isMayorACero();
            this.importeGravado = importeGravado;
        }

        public double getImporteGravado()
        {
            return importeGravado;
        }

        public void setImporteExento(double importeExento)
        {
            importeExento.isMayorACero();
            this.importeExento = importeExento;
        }

        public double getImporteExento()
        {
            return importeExento;
        }

        public void setSubsidioEmpleado(SubsidioEmpleo subsidioEmpleo)
        {
            this.subsidioEmpleo = subsidioEmpleo;
        }

        public SubsidioEmpleo getSubsidioEmpleado()
        {
            return subsidioEmpleo;
        }

        public void setCompensacionSaldosAFavor(CompensacionSaldo compensacionSaldo)
        {
            this.compensacionSaldo = compensacionSaldo;
        }

        public CompensacionSaldo getCompensacionSaldosAFavor()
        {
            return compensacionSaldo;
        }

        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            // Any mismatch falls back to object.Equals, which is reference equality. Two distinct
            // instances are therefore equal only when every listed field matches, and the linked
            // objects must be the same instances, not merely equal ones.
            DetalleNomina a = (DetalleNomina)obj;
            if ((this.tipo != a.tipo)
                || (this.clave != a.clave)
                || (this.concepto != a.concepto)
                || (this.importeGravado != a.importeGravado)
                || (this.importeExento != a.importeExento)
                || (!object.ReferenceEquals(this.accionesTitulo, a.accionesTitulo))
                || (!object.ReferenceEquals(this.subsidioEmpleo, a.subsidioEmpleo))
                || (!object.ReferenceEquals(this.compensacionSaldo, a.compensacionSaldo)))
            {
                return base.Equals(obj);
            }
            return true;
        }

        public override int GetHashCode()
        {
            // unchecked lets the multiply-and-add steps wrap on overflow even in a checked build.
            // With all three strings null and both amounts 0, each step adds 0, so the result is
            // 17 × 31^5 = 486695567.
            unchecked
            {
                int hash = 17;
                hash = hash * 31 + (tipo?.GetHashCode() ?? 0);
                hash = hash * 31 + (clave?.GetHashCode() ?? 0);
                hash = hash * 31 + (concepto?.GetHashCode() ?? 0);
                hash = hash * 31 + importeGravado.GetHashCode();
                hash = hash * 31 + importeExento.GetHashCode();
                return hash;
            }
        }
    }
}
