/*
 * Runs an external RFC status check and keeps its result for later questions. consultar copies the
 * blacklist parameters into ParametrosValidar, calls IEstatusRFCImpl.consultar and stores the
 * returned IValidarRFCEstatus. isRFCEstatus and isLCO then read that stored result. consultar must
 * come first: before it, or if it returned null, both queries report false. Each call replaces the
 * previous result, so an instance holds only the latest lookup.
 */
using APIValidarRFCSAT.src.Impl;
using APIValidarRFCSAT.src.Models_;
using Common.src.Model.BlackList;
using Negocio.src.Contratos.BlackList;
using System;

namespace Negocio.src.Servicio.BlackList.EstatusService
{
    public class RFCEstatusService : IRFCEstatusService
    {
        private IEstatusRFCImpl _estatusRFCImpl;
        /// <summary>
        /// Result of the latest consultar call; it is null until consultar has run.
        /// </summary>
        private IValidarRFCEstatus _validarRFCEstatus;


        public RFCEstatusService( IEstatusRFCImpl estatusRFCImpl = null)
        {
            _estatusRFCImpl = estatusRFCImpl ?? new EstatusRFCImpl();
        }

        public void consultar(ParametrosBlackListModel parametros)
        {

            if (parametros == null) { throw new Exception("Parametros no declarados"); }

            ParametrosValidar parametrosV = new ParametrosValidar();

            // The contracting RFC and password become the Usuario credentials. They are kept
            // separate from parametros.RFC, which goes into parametrosV.RFC.
            Usuario usuario = new Usuario
            {
                RFC = parametros.RFCContratacion,
                Password = parametros.PasswordContratacion
            };

            // The proxy is copied only when the caller supplied one; otherwise parametrosV keeps
            // its default Proxy value.
            if (parametros.Proxy != null)
            {
                Proxy proxy = new Proxy
                {
                    Host = parametros.Proxy.Host,
                    Port = parametros.Proxy.Port
                };

                parametrosV.Proxy = proxy;


            }
            parametrosV.Usuario = usuario;
            parametrosV.RFC = parametros.RFC;
            parametrosV.Id = parametros.ID;
            parametrosV.Key = parametros.Key;

            // Overwrites any earlier result. If this call throws, the field keeps the previous
            // lookup.
            this._validarRFCEstatus = this._estatusRFCImpl.consultar(parametrosV);


        }

        /// <summary>
        /// True only when a stored result exists and its isEstatus returns true.
        /// </summary>
        public bool isRFCEstatus()
        {
            bool correcto = false;
            if (this._validarRFCEstatus != null)
            {
                if (this._validarRFCEstatus.isEstatus())
                {
                    correcto = true;
                }
            }
            return correcto;
        }

        /// <summary>
        /// Same guard as isRFCEstatus, but reads isLCO from the stored result.
        /// </summary>
        public bool isLCO()
        {
            bool isLCO = false;

            if (this._validarRFCEstatus != null)
            {
                if (this._validarRFCEstatus.isLCO())
                {
                    isLCO = true;
                }
            }

            return isLCO;
        }




    }
}
