/*
 * Stores the cuenta predial (property account) numbers attached to a CFDI concept. Each record is
 * linked to its concept by GUID and to its voucher by UUID and procedencia code. The synchronous
 * method takes a single account and calls the service's agregar. The async method takes a list and
 * awaits addAsync once per item, in order. Null input adds nothing, and exceptions are logged
 * instead of being rethrown.
 */
using Common.src.Entidades;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Negocio.src.Contratos;
using Negocio.src.Mapping.CFDIApi;
using Negocio.src.Servicio;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using Common.src.Enum;
using Common.Loggin;

namespace Negocio.src.Agregados.CFDI.ConceptosAdapter
{
    public class LoadCuentaPredial
    {
        private IDbConnection _conection;
        private readonly Configuracion configuracion;
        private ICuentaPredialService _conceptoPorCuentaTerceroService;

        //Inicializador del objeto
        public LoadCuentaPredial(IDbConnection connection,Configuracion configuracion,ICuentaPredialService conceptoPorCuentaTerceroService = null)
        {
            _conection = connection;
            this.configuracion = configuracion;
            // Without an injected service, a CuentaPredialService is created on the same
            // connection and configuration.
            this._conceptoPorCuentaTerceroService = conceptoPorCuentaTerceroService == null ? new CuentaPredialService(_conection, configuracion):conceptoPorCuentaTerceroService;
        }

        /// <summary> 
        /// Metodo que carga la cuenta predial del concepto
        /// </summary>
        /// <param name="porCuentadeTerceros">Representa la cuenta predial</param>
        /// <param name="TipoProcedencia">Representa el tipo de precedencia del comprobante</param>
        /// <param name="UUID">Representa la clave UUID del comprobante</param>
        /// <param name="idGuidConcepto">Representa el id Guid del concepto</param>
        public void LoadCFDIToService(global::CFDI.src.CuentaPredial porCuentadeTerceros, TipoProcedencia TipoProcedencia, string UUID, string idGuidConcepto)
        {
            // The global:: qualifier names the Common entity explicitly, keeping it apart from the
            // parsed CFDI.src.CuentaPredial input type that has the same name.
            global::Common.src.Entidades.CuentaPredial concepto = new CuentaPredial();
            try
            {
                if (porCuentadeTerceros != null)
                {
                    concepto.Numero = porCuentadeTerceros.getNumero();
                    concepto.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                    concepto.UUID = UUID;
                    concepto.IdGuidConcepto = idGuidConcepto;
                     // The synchronous path goes through the service's agregar method, not add.
                     _conceptoPorCuentaTerceroService.agregar(concepto);
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Eror en cargar Cuenta Predial | " + ex.Message);
            }
        }

        public async Task LoadCFDIToServiceAsync(List<global::CFDI.src.CuentaPredial> porCuentadeTerceros, TipoProcedencia TipoProcedencia, string UUID, string idGuidConcepto)
        {
            try
            {
                // A null list is skipped and an empty list loops zero times, so in both cases
                // nothing is added.
                if (porCuentadeTerceros != null)
                {
                    Guid guid = Guid.NewGuid();
                    foreach (var porCuentaTercero in porCuentadeTerceros)
                    {
                        // Each item gets a new entity. All of them share the same concept GUID, so
                        // two accounts on one concept give two records with equal IdGuidConcepto.
                        CuentaPredial concepto = new CuentaPredial();
                        concepto.Numero = porCuentaTercero.getNumero();
                        concepto.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                        concepto.UUID = UUID;
                        concepto.IdGuidConcepto = idGuidConcepto;
                        // If one add throws, the catch ends the loop and the remaining accounts
                        // are not added.
                        await _conceptoPorCuentaTerceroService.addAsync(concepto);
                    }
                    
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Eror en cargar cuenta predial | " + ex.Message);
            }
        }


    }
}
