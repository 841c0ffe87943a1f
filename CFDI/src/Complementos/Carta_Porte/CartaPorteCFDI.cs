/*
 * Holds the top-level values of a Carta Porte complement. Scalar attributes sit in private fields
 * behind get/set pairs, and three lists hold goods groups, stops and transport figures. The
 * constructor creates each list empty so the add methods work at once. The list getters return the
 * live list, so edits made through them change this object. Nothing here validates or formats a
 * value.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace CFDI.src.Complementos.Carta_Porte
{
    public class CartaPorteCFDI
    {
        /// <summary>
        /// Public and also returned by getMercancias, so the field and the getter expose one list.
        /// setCartaPorteMercancias swaps it for the caller's list object.
        /// </summary>
        public List<CartaPorteMercanciasCFDI> ListaMercancias;
        public List<CartaPorteFiguraTransporteTiposFiguraCFDI> ListaTiposFigura;
        public List<CartaPorteUbicacionCFDI> ListaUbicacion;
        public void setVersion(string version)
        {
            this.Version = version;
        }

        public string getVersion()
        {
            return Version;
        }


        private string Version;

        /// <summary>
        /// Each setter that returns a value returns the one just stored, because that is the value
        /// of the assignment, so a call can sit inside an expression; setVersion returns nothing.
        /// </summary>
        public string setTranspInternac(string transpInternac)
        {
            return TranspInternac = transpInternac;
        }
        public string getTranspInternac()
        {
            return TranspInternac;
        }

        private string TranspInternac;

        public string setEntradaSalidaMerc(string entradaSalidaMerc)
        {
            return EntradaSalidaMerc = entradaSalidaMerc;
        }
        public string getEntradaSalidaMerc()
        {
            return EntradaSalidaMerc;
        }

        private string numeroPerLicoAut;

        private string EntradaSalidaMerc;

        public string setPaisOrigenDestino(string paisOrigenDestino)
        {
            return PaisOrigenDestino = paisOrigenDestino;
        }

        public string getPaisOrigenDestino()
        {
            return PaisOrigenDestino;
        }

        private string PaisOrigenDestino;

        public string setViaEntradaSalida(string viaEntradaSalida)
        {
            return ViaEntradaSalida = viaEntradaSalida;
        }
        public string getViaEntradaSalida()
        {
            return ViaEntradaSalida;
        }

        private string ViaEntradaSalida;
        public double setTotalDistRec(double totalDistRec)
        {
            return TotalDistRec = totalDistRec;
        }
        public double getTotalDistRec()
        {
            return TotalDistRec;
        }

        /// <summary>
        /// Stored as given; nothing here sums DistanciaRecorrida across the stops in
        /// ListaUbicacion.
        /// </summary>
        private double TotalDistRec;

        //Ubicaciones Collection
        public void addUbicaciones(CartaPorteUbicacionCFDI ubicacionCFDI)
        {
            this.ListaUbicacion.Add(ubicacionCFDI);
        }


        /// <summary>
        /// Creating the three lists here lets the add methods run on a fresh object; a null list
        /// would make Add throw NullReferenceException.
        /// </summary>
        public CartaPorteCFDI()
        {
            this.ListaMercancias = new List<CartaPorteMercanciasCFDI>();
            this.ListaUbicacion = new List<CartaPorteUbicacionCFDI>();
            this.ListaTiposFigura = new List<CartaPorteFiguraTransporteTiposFiguraCFDI>();
        }

        /// <summary>
        /// Repeated calls keep every stop, including duplicates.
        /// </summary>
        public void addUbicacion(CartaPorteUbicacionCFDI ubicacionCFDI) {
            this.ListaUbicacion.Add(ubicacionCFDI);
        }

        /// <summary>
        /// Despite the set prefix, this appends to ListaTiposFigura like addTiposFigura, so two
        /// calls leave two figures.
        /// </summary>
        public void setFiguraTransporteTiposFigura(CartaPorteFiguraTransporteTiposFiguraCFDI tipoFigura) {
            this.ListaTiposFigura.Add(tipoFigura);
        }

        public List<CartaPorteFiguraTransporteTiposFiguraCFDI> getTiposFigura() {
            return this.ListaTiposFigura;
        }

        public List<CartaPorteUbicacionCFDI> getUbicacion() {
            return this.ListaUbicacion;
        }

        /// <summary>
        /// Stores the caller's list itself, not a copy, so the caller's later changes show here.
        /// Passing null makes a later addMercancias throw NullReferenceException.
        /// </summary>
        public List<CartaPorteMercanciasCFDI> setCartaPorteMercancias(List<CartaPorteMercanciasCFDI> mercancias) {
            return this.ListaMercancias = mercancias;
        }
        
        public List<CartaPorteMercanciasCFDI> getMercancias()
        {
            return this.ListaMercancias;
        }

        public void addTiposFigura(CartaPorteFiguraTransporteTiposFiguraCFDI tipoFigura) {
            this.ListaTiposFigura.Add(tipoFigura);
        }

        public void addMercancias(CartaPorteMercanciasCFDI mercancia) {
            this.ListaMercancias.Add(mercancia);
        }
    }
}
