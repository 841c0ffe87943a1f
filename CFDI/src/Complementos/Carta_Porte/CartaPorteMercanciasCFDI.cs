/*
 * Groups the goods of a Carta Porte: totals and counts held as public fields, plus a list of goods
 * items and a list of autotransport entries. The constructor creates both lists empty, so
 * addMercancia and addAutotransporte work at once. The list set methods adopt the caller's list
 * object rather than copying it, and the getters return the live list.
 */
using System.Collections.Generic;

namespace CFDI.src.Complementos.Carta_Porte
{
    public class CartaPorteMercanciasCFDI
    {
        /// <summary>
        /// Stored as given; nothing here sums PesoEnKg over ListaMercancia, so the total and the
        /// items can disagree unless the caller keeps them in step.
        /// </summary>
        public double PesoBrutoTotal;

        public List<CartaPorteMercanciasMercanciaCFDI> ListaMercancia;

        public List<CartaPorteMercanciasAutotransporteCFDI> ListaAutotransporte;
        public string UnidadPeso;

        public double PesoNetoTotal;

        /// <summary>
        /// A string that is not derived from ListaMercancia.Count, so adding an item leaves it
        /// unchanged.
        /// </summary>
        public string NumTotalMercancias;

        public string CargoPorTasacion;

        public CartaPorteMercanciasCFDI()
        {
            this.ListaMercancia = new List<CartaPorteMercanciasMercanciaCFDI>();
            this.ListaAutotransporte = new List<CartaPorteMercanciasAutotransporteCFDI>();
        }

        public double setPesoBrutoTotal(double PesoBrutoTotal)
        {
            return this.PesoBrutoTotal = PesoBrutoTotal;
        }

        public double getPesoBrutoTotal()
        {
            return this.PesoBrutoTotal;
        }


        public string setUnidadPeso(string UnidadPeso)
        {
            return this.UnidadPeso = UnidadPeso;
        }

        public string getUnidadPeso()
        {
            return this.UnidadPeso;
        }


        public double setPesoNetoTotal(double PesoNetoTotal)
        {
            return this.PesoNetoTotal = PesoNetoTotal;
        }

        public double getPesoNetoTotal()
        {
            return this.PesoNetoTotal;
        }

        public string setNumTotalMercancias(string NumTotalMercancias)
        {
            return this.NumTotalMercancias = NumTotalMercancias;
        }

        public string getNumTotalMercancias()
        {
            return this.NumTotalMercancias;
        }

        public string setCargoPorTasacion(string CargoPorTasacion)
        {
            return this.CargoPorTasacion = CargoPorTasacion;
        }

        public string getCargoPorTasacion()
        {
            return this.CargoPorTasacion;
        }

        //START MERCANCIAS

        public List<CartaPorteMercanciasMercanciaCFDI> setMercancia(List<CartaPorteMercanciasMercanciaCFDI> mercancias)
        {
            // Adopts the caller's list, so edits the caller makes to it afterwards show up in this
            // group.
            return this.ListaMercancia = mercancias;
        }
        public List<CartaPorteMercanciasMercanciaCFDI> getMercancia()
        {
            return this.ListaMercancia;
        }

        public void addMercancia(CartaPorteMercanciasMercanciaCFDI mercancia)
        {
            this.ListaMercancia.Add(mercancia);
        }
        //END MERCANCIAS
        //START AUTOTRANSPORTE

        public List<CartaPorteMercanciasAutotransporteCFDI> setaddAutotransporte(List<CartaPorteMercanciasAutotransporteCFDI> autoTransporte)
        {
            // Replaces the autotransport list with the caller's list; passing null would make a
            // later addAutotransporte throw NullReferenceException.
            return this.ListaAutotransporte = autoTransporte;
        }
        public List<CartaPorteMercanciasAutotransporteCFDI> getaddAutotransporte()
        {
            return this.ListaAutotransporte;
        }

        public void addAutotransporte(CartaPorteMercanciasAutotransporteCFDI autoTransporte)
        {
            this.ListaAutotransporte.Add(autoTransporte);
        }

        //END AUTOTRANSPORTE

       
    }
}
