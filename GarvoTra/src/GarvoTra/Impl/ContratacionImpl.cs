/*
 * Wraps a ContratacionObject and answers questions about the contract it describes. isContratacion
 * acts as the gate: it throws on a server error or a missing contract. Every feature check and
 * getter calls it first, so these throw instead of returning false or null when there is no
 * contract. Feature checks look for a fixed code in detalle_contratacion.funcionalidades and
 * return false when that list or its parent is null. isContratacionAuto and isCuentaActiva do not
 * use the gate and apply their own rules.
 */
using GarvoTra.Model;
using System;
using System.Linq;

namespace GarvoTra.Impl
{
    public class ContratacionImpl: IContratacionImpl
    {
        private readonly ContratacionObject _contratacionObject;
        private readonly string _token;
         public ContratacionImpl(ContratacionObject contratacionObject, string token)
        {
            _contratacionObject = contratacionObject;
            _token = token;

        }

        /// <summary>
        /// A non-null error is thrown as the exception message and contratacion false throws a
        /// fixed message, so true is the only result that comes back without throwing.
        /// </summary>
        public bool isContratacion()
        {
            if (_contratacionObject.error != null)
            {
                throw new Exception(_contratacionObject.error);
            }
            if (!_contratacionObject.contratacion)
            {
                throw new Exception("No cuentas con una contratación disponible");
            }
            return _contratacionObject.contratacion;
        }

        /// <summary>
        /// Like isContratacion, but returns false instead of throwing when contratacion is false; a
        /// set error still throws.
        /// </summary>
        public bool isContratacionAuto()
        {
            if (_contratacionObject.error != null)
            {
                throw new Exception(_contratacionObject.error);
            } 
            return _contratacionObject.contratacion;
        }
        /// <summary>
        /// Ignores error: throws when detalle_emisor.activacion is false, otherwise returns the
        /// contratacion flag, which may be false; a null detalle_emisor throws
        /// NullReferenceException.
        /// </summary>
        public bool isCuentaActiva()
        {
            if (!_contratacionObject.detalle_emisor.activacion)
            {
                throw new Exception("Estimado usuario, tu cuenta no está activa, te invitamos a verificar tu correo para realizar la activación");
            }
            return _contratacionObject.contratacion;
        }

        public bool isVariasBD()
        {
            bool response = false;
            isContratacion();
            var list = _contratacionObject?.detalle_contratacion?.funcionalidades;
            if (list != null)
            {
                // The where clause tests the whole list, not item, so the query yields every
                // element when the list contains BBDDP and nothing otherwise; Count() > 0 is
                // therefore the same as list.Contains("BBDDP").
                var items = from item in list where list.Contains("BBDDP") select item;
                // Also true when producto.nombre contains Corporativo (case-sensitive), but only
                // if funcionalidades is non-null. For example, ["DCIEC"] with "Plan Corporativo"
                // gives true, while a null list gives false whatever the name. A null producto or
                // nombre throws here unless BBDDP has already matched.
                if (items.Count() > 0 || _contratacionObject.detalle_contratacion.producto.nombre.Contains("Corporativo"))
                    response = true;
            }
            return response;
        }
        public bool isWSSAT()
        {
            // WebServicesSAT
            bool response = false;
            isContratacion();
            var list = _contratacionObject?.detalle_contratacion?.funcionalidades;
            if (list != null)
            {
                // Tests for the code DFIEL, the same test isDFIEL makes, so the two methods return
                // the same value.
                var items = from item in list where list.Contains("DFIEL") select item;
                if (items.Count() > 0)
                    response = true;
            }
            return response;
        }

        public bool isDCIEC()
        {
            bool response = false;
            isContratacion();
            var list = _contratacionObject?.detalle_contratacion?.funcionalidades;
            if (list != null)
            {
                var items = from item in list where list.Contains("DCIEC") select item;
                if (items.Count() > 0)
                    response = true;
            }
            return response;
        }
        public bool isDFIEL()
        {
            bool response = false;
            isContratacion();
            var list = _contratacionObject?.detalle_contratacion?.funcionalidades;
            if (list != null)
            {
                var items = from item in list where list.Contains("DFIEL") select item;
                if (items.Count() > 0)
                    response = true;
            }
            return response;
        }

        public bool isRPERS()
        {
            bool response = false;
            isContratacion();
            var list = _contratacionObject?.detalle_contratacion?.funcionalidades;
            if (list != null)
            {
                var items = from item in list where list.Contains("RPERS") select item;
                if (items.Count() > 0)
                    response = true;

            }
            return response;
        }

        public bool isFNAME()
        {
            bool response = false;
            isContratacion();
            var list = _contratacionObject?.detalle_contratacion?.funcionalidades;
            if (list != null)
            {
                var items = from item in list where list.Contains("FNAME") select item;
                if (items.Count() > 0)
                    response = true;

            }
            return response;
        }
        public bool isLFIEL()
        {
            bool response = false;
            isContratacion();
            var list = _contratacionObject?.detalle_contratacion?.funcionalidades;
            if (list != null)
            {
                var items = from item in list where list.Contains("LFIEL") select item;
                if (items.Count() > 0)
                    response = true;

            }
            return response;
        }
        /// <summary>
        /// Each getter calls isContratacion first, so without a contract it throws instead of
        /// returning data.
        /// </summary>
        public DetalleContratacion getDetalleContratacion()
        {
            isContratacion();
            return _contratacionObject.detalle_contratacion;
        }
        public DetalleEmisor getDetalleEmisor()
        {
            isContratacion();
           return _contratacionObject.detalle_emisor;
        }
        public ConsumiblesDisponibles getConsumiblesDisponibles()
        {
            isContratacion();
            return _contratacionObject?.consumibles_disponibles;
        }
        public ConsumiblesAdicionales getConsumiblesAdicionales()
        {
            isContratacion();
            // detalle_contratacion is dereferenced without ?., so a null detalle_contratacion
            // throws NullReferenceException.
            return _contratacionObject?.detalle_contratacion.consumibles_adicionales;
        }
    }
}
