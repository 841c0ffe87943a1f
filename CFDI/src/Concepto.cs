/*
 * Models one line item of a CFDI invoice: quantity, unit price, description, product and unit
 * keys, discount and amount, plus lists of transferred and withheld taxes, customs data, parts and
 * property-account records. Both constructors create every list before anything can be added, so
 * the add and calcular methods never meet a null list. Numeric setters pass their value through
 * CFDIUtils checks before storing it. Getters return values passed through CFDIUtils conversion or
 * cleaning, so what is read back is not always the raw stored value. The calcular methods walk the
 * tax lists and filter them by tax type code, rate or factor, summing either the computed amount,
 * the stored amount or the base.
 */
using System;
using System.Collections.Generic;
using CFDI.src.Utils;
using CFDI.src.Complementos.InstitucionesEducativasPrivadas;

namespace CFDI.src
{
    /// <summary>
    /// Concepto corresponde a un elemento del arreglo de conceptos,
    /// donde siempre debemos indicar la cantidad a recibir, la clave,
    /// su valor unitario e importe. Es obligatorio agregar al menos un
    /// concepto a dicho arreglo.
    /// </summary>
    public class Concepto
    {
        public int MyProperty { get; set; }

        /// <summary>
        /// Numeric fields hold the raw setter arguments; getCantidad, getValorUnitario, getImporte
        /// and getDescuento return them through CFDIUtils.convertDoubleGlobalizationUSD, and the
        /// string getters return them through CFDIUtils.cleanInput.
        /// </summary>
        private double cantidad;
        private string descripcion;
        private double valorUnitario;
        private string unidad;
        private string numeroIdentificacion;
        private string claveProductoServicio;
        private double descuento;
        private double importe;
        private string claveUnidad;
        private string ObjetoImp;
        /// <summary>
        /// uuid and idConcepto are only stored and returned here; Equals does not compare them.
        /// </summary>
        private string uuid;
        private int idConcepto;
        /// <summary>
        /// These two lists are the only inputs to the calcular tax methods, so a tax counts toward
        /// a concept only after addTrasladado or addRetenido.
        /// </summary>
        private List<Impuesto> impuestosTrasladados;
        private List<Impuesto> impuestosRetenidos;
        private List<Pedimiento> pedimientos;
        /// <summary>
        /// The single cuentaPredial and listaCuentaPredial are separate stores: setCuentaPredial
        /// replaces the single value, addCuentaPredial appends to the list, and neither touches the
        /// other.
        /// </summary>
        private CuentaPredial cuentaPredial;
        private List<Concepto> partes;
        private InstitucionesEducativasPrivadas institucionesEducativasPrivadas;
        private PorCuentadeTerceros PorCuentadeTerceros;
        private ACuentaTercerosCFDI ACuentaTerceros;



        /// <summary>
        /// These two lists have default private access and, like the fields above, are created in
        /// the parameterless constructor.
        /// </summary>
        List<InformacionAduanera> informacionAduaneras;
        List<CuentaPredial> listaCuentaPredial;
        /// <param name="cantidad">Cantidad a Recibir</param>
        /// <param name="valorUnitario">Valor unitario</param>
        /// <param name="descripcion">Descripcion del producto</param>
        /// <param name="unidad">Unidad</param>
        public Concepto(double cantidad, double valorUnitario, string descripcion, string unidad = "N/A") : this()
        {
            // this() has already built the lists; each setter stores the field itself and also
            // returns the value, so this assignment writes the same value a second time.
            this.cantidad = setCantidad(cantidad);
            this.valorUnitario = setValorUnitario(valorUnitario);
            // During construction numeroIdentificacion is still null, so the length check inside
            // setDescripcion is not reached here.
            this.descripcion = setDescripcion(descripcion);
            // When the caller omits unidad, "N/A" is stored; setUnidad performs no check.
            this.unidad = setUnidad(unidad);
        }

        /// <summary>
        /// Creates the empty lists that the add and calcular methods rely on; the other
        /// constructor calls this one first.
        /// </summary>
        public Concepto()
        {
            // Every list starts empty, so sums over a new concept return zero rather than failing.
            impuestosTrasladados = new List<Impuesto>();
            impuestosRetenidos = new List<Impuesto>();
            pedimientos = new List<Pedimiento>();
            partes = new List<Concepto>();
            informacionAduaneras = new List<InformacionAduanera>();
            listaCuentaPredial = new List<CuentaPredial>();
        }

        public void addTrasladado(Impuesto impuestoTrasladado)
        {
            // Null is rejected with a plain Exception; any non-null tax is appended as given, and
            // adding the same object twice counts it twice in the sums.
            if (impuestoTrasladado == null)
            {
                throw new Exception("El menos un impuesto Trasladado debé tener");
            }

            impuestosTrasladados.Add(impuestoTrasladado);
        }

        public void addInformacionAduanera(InformacionAduanera informacionAduanera)
        {
            if (informacionAduanera == null)
            {
                throw new Exception("Debes de agregar al menos una información aduanera");
            }

            informacionAduaneras.Add(informacionAduanera);
        }

        public void addRetenido(Impuesto impuestoRenido)
        {
            if (impuestoRenido == null)
            {
                throw new Exception("El menos un impuesto Retenido debé tener...");
            }

            impuestosRetenidos.Add(impuestoRenido);
        }
        public void addPedimiento(Pedimiento pedimiento)
        {
            if (pedimiento == null)
            {
                throw new Exception("Al menos debes agregar un pedimiento(Información Aduanera)");
            }
            pedimientos.Add(pedimiento);

        }
        public void addParte(Concepto parte)
        {
            if (parte == null)
            {
                throw new Exception("Al menos debes agregar el objeto Partes");
            }
            partes.Add(parte);
        }

        public void addCuentaPredial(CuentaPredial cuentaPredial)
        {
            // Unlike the other add methods, a null here is ignored silently instead of throwing.
            if (cuentaPredial != null)
            {
                listaCuentaPredial.Add(cuentaPredial);
            }
        }
        public double calcularImporte()
        {
            double valor = 0;

            // The line amount is rebuilt from the converted getters on each call, e.g. cantidad 3
            // and valorUnitario 12.5 give 37.5 before the final conversion; the stored importe
            // field is neither read nor updated.
            valor = this.getCantidad() * this.getValorUnitario();

            return CFDIUtils.convertDoubleGlobalizationUSD(valor);
        }

        public double calcularImporteRetenido()
        {
            double _importe = 0;
            // Every withheld tax counts, whatever its type; an empty list yields the conversion of
            // 0.
            foreach (Impuesto impuesto in impuestosRetenidos)
            {
                _importe += impuesto.calcularImporte();
            }
            return CFDIUtils.convertDoubleGlobalizationUSD(_importe);
        }

        public double calcularImporteTrasladado()
        {
            double _importe = 0;
            // Same as the withheld total, but over the transferred list, adding each tax's
            // calcularImporte.
            foreach (Impuesto impuesto in impuestosTrasladados)
            {
                _importe += impuesto.calcularImporte();
            }
            return CFDIUtils.convertDoubleGlobalizationUSD(_importe);
        }

        public double calcularImpuestoTrasladadoIVA()
        {
            double _importe = 0;
            foreach (Impuesto impuesto in impuestosTrasladados)
            {
                // An exact, case-sensitive match with no trimming, unlike the Exento and Cero
                // methods; the sum is returned without CFDIUtils conversion.
                if (impuesto.getTipoImpuesto() == "002")
                {
                    _importe += impuesto.calcularImporte();
                }
            }
            return _importe;
        }

        /** Este metodo suma la base de los impuestos trasladados de IVA cuyo tipo factor es exento
        the function use the tax base to determine the total amount of exempt VAT concept*/
        public double calcularImpuestoTrasladadoIVAExento()
        {
            double _importe = 0;
            foreach (Impuesto impuesto in impuestosTrasladados)
            {
                // With the null-conditional, a null factor or type yields null, which fails the
                // comparison, so that tax is skipped. This method adds the base, not the tax
                // amount, because an exempt tax has no amount of its own.
                if (impuesto.getTipoFactor()?.Trim().ToLower() == "exento" &&
                    impuesto.getTipoImpuesto()?.Trim().ToLower() == "002")
                {
                    _importe += impuesto.getBase();
                }
            }
            return _importe;
        }

        /** Este metodo valida que exista alguna tasa que tenga de a cero y que NO use el tipo exento
        the function use use the base to determine the total amount of zero VAT concept*/
        public double calcularImpuestoTrasladadoIVACero()
        {
            double _importe = 0;
            foreach (Impuesto impuesto in impuestosTrasladados)
            {
                // A tax counts here only if its rate is exactly 0, its trimmed lowercase type is
                // "002" and its factor is not "exento". A null factor counts as not exempt.
                // Example: base 100, rate 0, factor "Tasa" adds 100; the same tax with factor
                // "Exento" is left to calcularImpuestoTrasladadoIVAExento instead.
                if (impuesto.getTasaCouta() == 0 &&
                    impuesto.getTipoImpuesto()?.Trim().ToLower() == "002" &&
                    impuesto.getTipoFactor()?.Trim().ToLower() != "exento" //se le agrego el tipo FACTOR para validar que NO sea un IVA Exento
                    )
                {
                    _importe += impuesto.getBase();
                }
            }
            return _importe;
        }

        /** Este metodo suma el importe de los impuestos trasladados de IVA con tasa de ocho
        the function use thas the amount to determine the total amount of eigth VAT concept*/
        public double calcularImpuestoTrasladadoIVAOcho()
        {
            double _importe = 0;
            foreach (Impuesto impuesto in impuestosTrasladados)
            {
                // The type is normalized for every tax, but it is only tested once the rate has
                // matched one of the listed values.
                string tipoImpuesto = impuesto.getTipoImpuesto()?.Trim().ToLower();
                // Double equality is exact, so only these six literal rates match; a computed rate
                // such as 0.0800000001 is not counted. Matches add the stored getImporte, not
                // calcularImporte. Example: rate 0.08, type "002", importe 16 adds 16.
                if (impuesto.getTasaCouta() == 8e-06 ||
                    impuesto.getTasaCouta() == 8e-05 ||
                    impuesto.getTasaCouta() == 0.0008 ||
                    impuesto.getTasaCouta() == 0.008 ||
                    impuesto.getTasaCouta() == 0.08 ||
                    impuesto.getTasaCouta() == 0.8
                )
                {
                    if (tipoImpuesto == "002")
                    {
                        _importe += impuesto.getImporte();
                    }
                }
            }
            return _importe;
        }

        /** Este metodo suma el importe de los impuestos trasladados de IVA con tasa de dieciseis
      the function use thas the amount to determine the total amount of sixteen VAT concept*/
        public double calcularImpuestoTrasladadoIVADieciseis()
        {
            double _importe = 0;
            foreach (Impuesto impuesto in impuestosTrasladados)
            {
                string tipoImpuesto = impuesto.getTipoImpuesto()?.Trim().ToLower();

                // Same exact matching as the eight-rate method, here against five literal rates; a
                // rate of 0.16 with type "002" and importe 32 adds 32.
                if (impuesto.getTasaCouta() == 1.6e-05 ||
                    impuesto.getTasaCouta() == 0.00016 ||
                    impuesto.getTasaCouta() == 0.0016 ||
                    impuesto.getTasaCouta() == 0.016 ||
                    impuesto.getTasaCouta() == 0.16)
                {
                    if (tipoImpuesto == "002")
                    {
                        _importe += impuesto.getImporte();
                    }
                }
            }
            return _importe;
        }

        public double calcularImpuestoTrasladadoIEPS()
        {
            double _importe = 0;
            foreach (Impuesto impuesto in impuestosTrasladados)
            {
                // Filters transferred taxes by the exact code "003", with no trimming, and adds
                // calcularImporte; the result is not converted.
                if (impuesto.getTipoImpuesto() == "003")
                {
                    _importe += impuesto.calcularImporte();
                }
            }
            return _importe;
        }

        public double calcularImpuestoRetenidoIVA()
        {
            double _importe = 0;
            foreach (Impuesto impuesto in impuestosRetenidos)
            {
                // The withheld-tax filters use exact code matches ("002" here, "003" and "001"
                // below) and add each tax's calcularImporte.
                if (impuesto.getTipoImpuesto() == "002")
                {
                    _importe += impuesto.calcularImporte();
                }
            }
            return _importe;
        }

        public double calcularImpuestoRetenidoIEPS()
        {
            double _importe = 0;
            foreach (Impuesto impuesto in impuestosRetenidos)
            {
                if (impuesto.getTipoImpuesto() == "003")
                {
                    _importe += impuesto.calcularImporte();
                }
            }
            return _importe;
        }

        public double calcularImpuestoRetenidoISR()
        {
            double _importe = 0;
            foreach (Impuesto impuesto in impuestosRetenidos)
            {
                if (impuesto.getTipoImpuesto() == "001")
                {
                    _importe += impuesto.calcularImporte();
                }
            }
            return _importe;
        }

        public double setCantidad(double cantidad)
        {
            // The return value of CFDIUtils.isMayorACero is not used, so the value is stored
            // whenever that call returns normally.
            CFDIUtils.isMayorACero(cantidad);
            this.cantidad = cantidad;
            return cantidad;
        }

        public double getCantidad()
        {
            return CFDIUtils.convertDoubleGlobalizationUSD(cantidad);
        }

        public string setDescripcion(string descripcion)
        {
            // The length check runs only after setNumeroIdentificacion has stored a non-empty
            // value; otherwise descripcion is stored with no check.
            if (!String.IsNullOrEmpty(numeroIdentificacion))
            {
                CFDIUtils.IsValidMenorQueMil(descripcion);
            }

            this.descripcion = descripcion;

            return descripcion;
        }
        public string getDescripcion()
        {
            // Reads go through CFDIUtils.cleanInput, so the value returned can differ from the one
            // stored.
            return CFDIUtils.cleanInput(this.descripcion);
        }

        public double setValorUnitario(double valorUnitario)
        {
            CFDIUtils.isMayorACero(valorUnitario);
            this.valorUnitario = valorUnitario;
            return valorUnitario;
        }

        public double getValorUnitario()
        {
            return CFDIUtils.convertDoubleGlobalizationUSD(valorUnitario);
        }


        public string setUnidad(string unidad)
        {
            this.unidad = unidad;
            return unidad; ;
        }

        public string getUnidad()
        {
            return CFDIUtils.cleanInput(this.unidad);
        }

        public void setNumeroIdentificacion(string numeroIdentificacion)
        {

            // A null or empty value is stored without the length check.
            if (!String.IsNullOrEmpty(numeroIdentificacion))
            {
                CFDIUtils.isValidMenorQueCien(numeroIdentificacion);
            }

            this.numeroIdentificacion = numeroIdentificacion;
        }

        public string getNumeroIdentificacion()
        {
            return CFDIUtils.cleanInput(this.numeroIdentificacion);
        }

        public void setClaveProductoServicio(string claveProductoServicio)
        {
            this.claveProductoServicio = claveProductoServicio;
        }

        public string getClaveProductoServicio()
        {
            return CFDIUtils.
                cleanInput(this.claveProductoServicio);
        }

        /// <summary>
        /// importe is stored independently of cantidad and valorUnitario; calcularImporte does not
        /// use this value.
        /// </summary>
        public double setImporte(double importe)
        {
            CFDIUtils.isMayorACero(importe);
            this.importe = importe;

            return importe;
        }


        public double getImporte()
        {
            return CFDIUtils.convertDoubleGlobalizationUSD(importe);
        }

        public double setDescuento(double descuento)
        {
            // The discount goes through the same CFDIUtils.isMayorACero call, and its result is
            // likewise ignored.
            CFDIUtils.isMayorACero(descuento);
            this.descuento = descuento;
            return descuento;
        }

        public double getDescuento()
        {
            return CFDIUtils.convertDoubleGlobalizationUSD(descuento);
        }
        public void setClaveUnidad(string claveUnidad)
        {
            this.claveUnidad = claveUnidad;
        }

        public void setObjetoImp(string objetoImp)
        {
            this.ObjetoImp = objetoImp;
        }

        public string getObjetoImp()
        {
            return CFDIUtils.cleanInput(this.ObjetoImp);
        }

        public string getClaveUnidad()
        {
            return CFDIUtils.cleanInput(this.claveUnidad);
        }

        public List<Impuesto> getImpuestoTrasladado()
        {
            // The internal list itself is returned, so changes the caller makes to it change this
            // concept's tax sums.
            return impuestosTrasladados;
        }

        public List<CuentaPredial> getListaCuentaPredial()
        {
            return listaCuentaPredial;
        }

        public List<InformacionAduanera> getInformacionAduaneras()
        {
            return informacionAduaneras;
        }

        public List<Impuesto> getImpuestoRetenido()
        {
            return impuestosRetenidos;
        }

        public List<Pedimiento> getPedimiento()
        {
            return pedimientos;
        }

        public List<Concepto> getPartes()
        {
            return partes;
        }

        public void setCuentaPredial(CuentaPredial cuentaPredial)
        {
            // Only the single field is replaced; entries already added with addCuentaPredial stay
            // in the list.
            this.cuentaPredial = cuentaPredial;
        }

        public void setInstitucionesEducativasPrivadas(InstitucionesEducativasPrivadas educativasPrivadas)
        {
            this.institucionesEducativasPrivadas = educativasPrivadas;
        }

        public InstitucionesEducativasPrivadas getInstitucionesEducativasPrivadas()
        {
            return this.institucionesEducativasPrivadas;
        }

        public CuentaPredial getCuentaPredial()
        {
            return cuentaPredial;
        }
        public void setPorCuentaTerceros(PorCuentadeTerceros porCuentadeTerceros)
        {
            // The field shares its name with its type; this only replaces the stored reference and
            // performs no check.
            this.PorCuentadeTerceros = porCuentadeTerceros;
        }
        public PorCuentadeTerceros getPorCuentaTerceros()
        {
            return this.PorCuentadeTerceros;
        }

        public void setACuentaTerceros(ACuentaTercerosCFDI porCuentadeTerceros)
        {
            this.ACuentaTerceros = porCuentadeTerceros;
        }

        public ACuentaTercerosCFDI getACuentaTerceros()
        {
            return ACuentaTerceros;
        }
        public void setUUID(string uuid)
        {
            this.uuid = uuid;
        }

        public string getUUID()
        {
            return this.uuid;
        }

        public void setIDConcepto(int idConcepto)
        {
            this.idConcepto = idConcepto;
        }

        public int getIDConcepto()
        {
            return this.idConcepto;
        }

        public override bool Equals(object obj)
        {
            // Objects of a derived type are never equal to a plain Concepto, because the runtime
            // types must match exactly.
            if (obj == null || this.GetType() != obj.GetType())
            {
                return false;
            }
            else
            {
                Concepto p = obj as Concepto;

                // Nine scalar fields are compared by value; the lists, uuid, idConcepto, ObjetoImp
                // and the attached complements are not compared. Strings use ordinal ==, and
                // doubles use exact equality.
                if ((p != null) && (
                    p.cantidad == this.cantidad &&
                    p.descripcion == this.descripcion &&
                    p.valorUnitario == this.valorUnitario &&
                    p.unidad == this.unidad &&
                    p.numeroIdentificacion == this.numeroIdentificacion &&
                    p.claveProductoServicio == this.claveProductoServicio &&
                    p.descuento == this.descuento &&
                    p.importe == this.importe &&
                    p.claveUnidad == this.claveUnidad
                    ))
                {
                    return true;
                }

                // When any field differs, the result falls back to object reference equality.
                return base.Equals(obj);
            }
        }

        public override int GetHashCode()
        {
            // Only descripcion and importe are hashed, and both are among the fields Equals
            // compares, so equal concepts get equal hashes; a null descripcion hashes as an empty
            // string.
            return (this.descripcion ?? "").GetHashCode() ^ this.importe.GetHashCode();
        }
    }
}
