/*
 * Describes one goods item of a Carta Porte: sixteen scalar attributes held as public fields with
 * get/set pairs, plus four child lists for pedimentos, identification guides, transported
 * quantities and weight detail. The constructor creates all four lists empty, so each add method
 * appends straight away. Each list set method swaps in the caller's list object, and each list get
 * returns the live list. Scalars are stored as given without checks, and each setter returns the
 * stored value.
 */
using System.Collections.Generic;
using System.Web;

namespace CFDI.src.Complementos.Carta_Porte
{
    public class CartaPorteMercanciasMercanciaCFDI
    {
        /// <summary>
        /// Each scalar field is public, so a direct assignment and its set method write the same
        /// storage, and the getter reads whichever came last.
        /// </summary>
        public string BienesTransp;

        public string ClaveSTCC;

        public string Descripcion;

        /// <summary>
        /// Cantidad is a double while ValorMercancia is a string. Quantity is therefore a binary
        /// floating value, in which 0.1 is not exact, and value keeps the caller's text unchanged.
        /// </summary>
        public double Cantidad;

        public string ClaveUnidad;

        public string Unidad;

        public string Dimensiones;

        /// <summary>
        /// MaterialPeligroso and CveMaterialPeligroso are set independently; nothing here ties the
        /// key to the flag.
        /// </summary>
        public string MaterialPeligroso;

        public string CveMaterialPeligroso;

        public string Embalaje;

        public string DescripEmbalaje;

        /// <summary>
        /// A double, so an unset weight reads 0; this class does not add it into any group total.
        /// </summary>
        public double PesoEnKg;

        /// <summary>
        /// Held as text, so formatting such as decimal places is whatever the caller passed.
        /// </summary>
        public string ValorMercancia;

        public string Moneda;

        public string FraccionArancelaria;

        /// <summary>
        /// Stored as a plain string; no GUID parsing or format check happens.
        /// </summary>
        public string UUIDComercioExt;

        /// <summary>
        /// Created empty by the constructor; setPedimentos may later replace it with the caller's
        /// list or with null.
        /// </summary>
        public List<CartaPorteMercanciasMercanciaPedimentosCFDI> ListaPedimento;

        public List<CartaPorteMercanciaGuiasIdentificacionCFDI> ListaGuiasIdentificacion;

        public List<CartaPorteMercanciaCantidadTransportaCFDI> ListaCantidadTransporta;

        public List<CartaPorteMercanciaDetalleMercanciaCFDI> ListaDetalleMercancia;

      
        /// <summary>
        /// Initialising all four lists here lets the add methods run on a new item; without it the
        /// first Add would throw NullReferenceException.
        /// </summary>
        public CartaPorteMercanciasMercanciaCFDI() {
            this.ListaPedimento = new List<CartaPorteMercanciasMercanciaPedimentosCFDI>();
            this.ListaDetalleMercancia = new List<CartaPorteMercanciaDetalleMercanciaCFDI>();
            this.ListaCantidadTransporta = new List<CartaPorteMercanciaCantidadTransportaCFDI>();
            this.ListaGuiasIdentificacion = new List<CartaPorteMercanciaGuiasIdentificacionCFDI>();
        }


        /// <summary>
        /// Setters return the value they stored, so x = item.setBienesTransp(v) leaves x equal to
        /// v.
        /// </summary>
        public string setBienesTransp(string BienesTransp)
        {
            return this.BienesTransp = BienesTransp;
        }

        public string getBienesTransp() {
            return BienesTransp;
        }



        public string setClaveSTCC(string ClaveSTCC)
        {
            return this.ClaveSTCC = ClaveSTCC;
        }

        public string getClaveSTCC() {
            return ClaveSTCC;
        }


        public string setDescripcion(string Descripcion)
        {
            return this.Descripcion = Descripcion;
        }

        public string getDescripcion() {
            return Descripcion;
        }

        public double setCantidad(double Cantidad)
        {
            return this.Cantidad = Cantidad;
        }

        public double getCantidad() {
            return Cantidad;
        }

        public string setClaveUnidad(string ClaveUnidad)
        {
            return this.ClaveUnidad = ClaveUnidad;
        }

        public string getClaveUnidad() {
            return ClaveUnidad;
        }

        public string setUnidad(string Unidad)
        {
            return this.Unidad = Unidad;
        }

        public string getUnidad() {
            return Unidad;
        }

        public string setDimensiones(string Dimensiones)
        {
            return this.Dimensiones = Dimensiones;
        }

        public string getDimensiones() {
            return Dimensiones;
        }

        public string setMaterialPeligroso(string MaterialPeligroso)
        {
            return this.MaterialPeligroso = MaterialPeligroso;
        }

        public string getMaterialPeligroso() {
            return MaterialPeligroso;
        }

        public string setCveMaterialPeligroso(string CveMaterialPeligroso)
        {
            return this.CveMaterialPeligroso = CveMaterialPeligroso;
        }

        public string getCveMaterialPeligroso() {
            return CveMaterialPeligroso;
        }

        public string setEmbalaje(string Embalaje)
        {
            return this.Embalaje = Embalaje;
        }

        public string getEmbalaje() {
            return Embalaje;
        }


        public string setDescripEmbalaje(string DescripEmbalaje)
        {
            return this.DescripEmbalaje = DescripEmbalaje;
        }

        public string getDescripEmbalaje() {
            return DescripEmbalaje;
        }

        public double setPesoEnKg(double PesoEnKg)
        {
            return this.PesoEnKg = PesoEnKg;
        }

        public double getPesoEnKg() {
            return PesoEnKg;
        }

        public string setValorMercancia(string ValorMercancia)
        {
            return this.ValorMercancia = ValorMercancia;
        }

        public string getValorMercancia() {
            return ValorMercancia;
        }

        public string setMoneda(string Moneda)
        {
            return this.Moneda = Moneda;
        }

        public string getMoneda() {
            return Moneda;
        }

        public string setFraccionArancelaria(string FraccionArancelaria)
        {
            return this.FraccionArancelaria = FraccionArancelaria;
        }

        public string getFraccionArancelaria() {
            return FraccionArancelaria;
        }


        public string setUUIDComercioExt(string UUIDComercioExt)
        {
            return this.UUIDComercioExt = UUIDComercioExt;
        }

        public string getUUIDComercioExt() {
            return UUIDComercioExt;
        }
        

        //START PEDIMENTOS
        public List<CartaPorteMercanciasMercanciaPedimentosCFDI> setPedimentos(List<CartaPorteMercanciasMercanciaPedimentosCFDI> pedimentos)
        {
            // Adopts the caller's list object rather than copying it, so both sides see later
            // changes. A null here makes addPedimentos throw NullReferenceException.
            return this.ListaPedimento = pedimentos;
        }
        public List<CartaPorteMercanciasMercanciaPedimentosCFDI> getPedimentos()
        {
            return this.ListaPedimento;
        }

        public void addPedimentos(CartaPorteMercanciasMercanciaPedimentosCFDI pedimento)
        {
            // Appends without checking for duplicates, so adding the same pedimento twice keeps
            // two entries.
            this.ListaPedimento.Add(pedimento);
        }
        //END PEDIMENTOS

        //START DETALLE MERCANCIA
        public List<CartaPorteMercanciaDetalleMercanciaCFDI> setDetalleMercancia(List<CartaPorteMercanciaDetalleMercanciaCFDI> detalleMercancia)
        {
            // Replaces the weight detail list by reference, as setPedimentos does for its list.
            return this.ListaDetalleMercancia = detalleMercancia;
        }
        public List<CartaPorteMercanciaDetalleMercanciaCFDI> getDetalleMercancia()
        {
            return this.ListaDetalleMercancia;
        }

        public void addDetalleMercancia(CartaPorteMercanciaDetalleMercanciaCFDI detalle)
        {
            // Appends in call order; repeated details are all kept.
            this.ListaDetalleMercancia.Add(detalle);
        }
        //END DETALLE MERCANCIA

        //START GUIAS IDENTIFICACION MERCANCIA
        public List<CartaPorteMercanciaGuiasIdentificacionCFDI> setGuiasIdentificacion(List<CartaPorteMercanciaGuiasIdentificacionCFDI> pedimentos)
        {
            // Stores the caller's guide list itself, so later edits to it show here.
            return this.ListaGuiasIdentificacion = pedimentos;
        }
        public List<CartaPorteMercanciaGuiasIdentificacionCFDI> getGuiasIdentificacion()
        {
            return this.ListaGuiasIdentificacion;
        }

        public void addGuiasIdentificacion(CartaPorteMercanciaGuiasIdentificacionCFDI pedimento)
        {
            // Appends one guide; the list keeps the order of the calls.
            this.ListaGuiasIdentificacion.Add(pedimento);
        }
        //END GUIAS IDENTIFICACION MERCANCIA

        //START CANTIDAD TRANSPORTA MERCANCIA
        public List<CartaPorteMercanciaCantidadTransportaCFDI> setCantidadTransporta(List<CartaPorteMercanciaCantidadTransportaCFDI> pedimentos)
        {
            // Swaps in the caller's quantity list by reference, like the other list setters.
            return this.ListaCantidadTransporta = pedimentos;
        }
        public List<CartaPorteMercanciaCantidadTransportaCFDI> getCantidadTransporta()
        {
            return this.ListaCantidadTransporta;
        }

        public void addCantidadTransporta(CartaPorteMercanciaCantidadTransportaCFDI pedimento)
        {
            // Appends one entry; nothing here matches its IDOrigen or IDDestino against any stop.
            this.ListaCantidadTransporta.Add(pedimento);
        }
        //END CANTIDAD TRANSPORTA MERCANCIA
    }
}
