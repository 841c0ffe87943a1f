/*
 * Holds the data of a payroll complement and checks declared totals against totals recomputed from
 * its parts. Declared totals come in through setters that call CFDIUtils.isMayorACero. The
 * calcular methods rebuild the totals from the Percepciones and Deducciones objects and the
 * otrosPagos list, passing each sum through CFDIUtils.convertDoubleGlobalizationUSD. The valid
 * methods compare declared and recomputed values with exact double equality. The three lists start
 * empty, but percepciones and deducciones must be set before their totals are calculated. Overtime
 * entries are refused when the version equals VERSION_1_2.
 */
using System;
using System.Collections.Generic;
using CFDI.src.Utils;

namespace CFDI.src.Complementos.Nomina
{
    public class NominaComprobante
    {
        /// <summary>
        /// Version string that addHoraExtra and setHorasExtra compare against to refuse overtime
        /// entries.
        /// </summary>
        public static String VERSION_1_2 = "1.2";
        public string version;
        private String tipoNomina;
        private FechaPago fechaPago;
        private double numeroDiasPagados;
        private double totalPercepciones;
        private double totalDeducciones;
        private double totalOtrosPagos;
        private String clabe;

        public String uuid { get; set; }

        public Patron emisor;
        public Empleado receptor;

        private Percepciones percepciones;
        private Deducciones deducciones;
        private List<DetalleNomina> otrosPagos;
        private List<Incapacidad> incapacidades;
        private List<HoraExtra> horasExtras;

        /// <summary>
        /// Only the three lists are created here; percepciones, deducciones and version start null.
        /// </summary>
        public NominaComprobante()
        {
            otrosPagos = new List<DetalleNomina>();
            incapacidades = new List<Incapacidad>();
            horasExtras = new List<HoraExtra>();
        }

        public void addIncapacidad(Incapacidad incapacidad)
        {
            if (incapacidad == null) throw new ArgumentNullException("Se debé agregar al menos una Incapacidad...");
            incapacidades.Add(incapacidad);
        }
        public void addOtroPago(DetalleNomina otroPago)
        {
            if (otroPago == null) throw new ArgumentNullException("Se debé agregar al menos Otro pago...");
            otrosPagos.Add(otroPago);
        }
        /// <summary>
        /// Sums only the taxed amount (getImporteGravado) of each otrosPagos entry, ignoring exempt
        /// amounts, so it gives the same result as calcularTotalOtrosPagos.
        /// </summary>
        public double calcularOtrosPagos()
        {
            var total = 0.00;
            var resultado = 00.00;
            foreach (var detalleOtrosPagos in otrosPagos)
            {
                total += detalleOtrosPagos.getImporteGravado();
            }
            resultado = total;
            return CFDIUtils.convertDoubleGlobalizationUSD(resultado);
        }
        public void addHoraExtra(HoraExtra horaExtra)
        {
            // The version check runs before the null check, so with version "1.2" even a null
            // argument gets this exception. The comparison is by string value, so any other
            // version, including null, is accepted.
            if (getVersion() == NominaComprobante.VERSION_1_2) throw new Exception("Sólo puedes agregar la hora extra en la versión 1.1 de nómina");
            if (horaExtra == null) throw new ArgumentNullException("Se debé agregar al menos una Hora extra...");
            horasExtras.Add(horaExtra);
        }

        /// <summary>
        /// Adds the three Percepciones category totals, and throws NullReferenceException if
        /// setPercepciones was never called. The three categories split the perception types with
        /// no overlap, so each perception is counted once.
        /// </summary>
        public double calcularTotalPercepciones()
        {
            var total = 0.00;
            total = percepciones.calcularTotalTotalSueldos() + percepciones.calcularTotalSeparacionIndemnizacion() + percepciones.calcularTotalJubilacionPensionRetiro();
            return CFDIUtils.convertDoubleGlobalizationUSD(total);
        }

        public double calcularTotalDeducciones()
        {
            var total = 0.00;
            // Needs deducciones to be set; otherwise a NullReferenceException is thrown.
            total = deducciones.calcularTotalOtrasDeducciones() + deducciones.calcularTotalImpuestosRetenidos();
            return CFDIUtils.convertDoubleGlobalizationUSD(total);
        }
        public double calcularTotalOtrosPagos()
        {
            var total = 0.00;
            foreach (var detalleNomina in otrosPagos)
            {
                total += detalleNomina.getImporteGravado();
            }
            return CFDIUtils.convertDoubleGlobalizationUSD(total);
        }

        /// <summary>
        /// True only when the declared and recomputed doubles are exactly equal, so a declared
        /// 1500.0 against a recomputed 1499.999 returns false.
        /// </summary>
        public bool validTotalPercepciones()
        {
            var isValido = false;
            if (getTotalPercepciones().Equals(calcularTotalPercepciones())) isValido = true;
            return isValido;
        }
        public bool validTotalDeducciones()
        {
            var isValido = false;
            if (getTotalDeducciones().Equals(calcularTotalDeducciones())) isValido = true;
            return isValido;
        }
        /// <summary>
        /// Checks totalOtrosPagos against the sum of the taxed amounts only in otrosPagos.
        /// </summary>
        public bool validTotalOTrosGastos()
        {
            var isValido = false;
            if (getTotalOtrosPagos().Equals(calcularTotalOtrosPagos())) isValido = true;
            return isValido;
        }

        public void setVersion(String version)
        {
            this.version = version;
        }

        public String getVersion()
        {
            return version;
        }

        public void setTipoNomina(String tipoNomina)
        {
            this.tipoNomina = tipoNomina;
        }

        public String getTipoNomina()
        {
            return tipoNomina;
        }

        public void setClabe(String clabe)
        {
            this.clabe = clabe;
        }

        public String getClabe()
        {
            return clabe;
        }

        public void setFechaPago(FechaPago fechaPago)
        {
            this.fechaPago = fechaPago;
        }

        public FechaPago getPFechaPago()
        {
            return fechaPago;
        }

        public void setNumeroDiasPagados(double numeroDiasPagados)
        {
            // Only an exception thrown by CFDIUtils.isMayorACero would stop the value from being
            // stored; the same holds for the other validated setters.
            CFDIUtils.isMayorACero(numeroDiasPagados);
            this.numeroDiasPagados = numeroDiasPagados;
        }

        public double getNumeroDiasPagados()
        {
            return numeroDiasPagados;
        }

        public void setTotalPercepciones(double totalPercepciones)
        {
            CFDIUtils.isMayorACero(totalPercepciones);
            this.totalPercepciones = totalPercepciones;
        }

        public double getTotalPercepciones()
        {
            return totalPercepciones;
        }

        public void setTotalDeducciones(double totalDeducciones)
        {
            CFDIUtils.isMayorACero(totalDeducciones);
            this.totalDeducciones = totalDeducciones;
        }

        public double getTotalDeducciones()
        {
            return totalDeducciones;
        }

        public void setTotalOtrosPagos(double totalOtrosPagos)
        {
            CFDIUtils.isMayorACero(totalOtrosPagos);
            this.totalOtrosPagos = totalOtrosPagos;
        }

        public double getTotalOtrosPagos()
        {
            return totalOtrosPagos;
        }

        public Patron getEmisor()
        {
            return emisor;
        }

        public void setEmisor(Patron emisor)
        {
            this.emisor = emisor;
        }

        public Empleado getReceptor()
        {
            return receptor;
        }

        public void setReceptor(Empleado empleado)
        {
            this.receptor = empleado;
        }

        public void setPercepciones(Percepciones percepciones)
        {
            this.percepciones = percepciones;
        }

        public Percepciones getPercepciones()
        {
            return percepciones;
        }

        public void setDeducciones(Deducciones deducciones)
        {
            this.deducciones = deducciones;
        }

        public Deducciones getDeducciones()
        {
            return deducciones;
        }

        /// <summary>
        /// Replaces the list reference; passing null makes addOtroPago and the otros-pagos totals
        /// throw.
        /// </summary>
        public void setOtrosPagos(List<DetalleNomina> otrosPagos)
        {
            this.otrosPagos = otrosPagos;
        }

        public List<DetalleNomina> getOtrosPagos()
        {
            return otrosPagos;
        }

        public void setIncapacidades(List<Incapacidad> incapacidades)
        {
            this.incapacidades = incapacidades;
        }

        public List<Incapacidad> getIncapacidades()
        {
            return incapacidades;
        }

        public void setHorasExtra(List<HoraExtra> horasExtras)
        {
            // Same version guard as addHoraExtra, but a null list is accepted.
            if (getVersion() == NominaComprobante.VERSION_1_2) throw new Exception("Sólo puedes agregar la hora extra en la versión 1.1 de nómina");
            this.horasExtras = horasExtras;
        }

        public List<HoraExtra> getHorasExtra()
        {
            return horasExtras;
        }
    }
}
