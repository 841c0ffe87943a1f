/*
 * Copies the a cuenta de terceros section of a CFDI concept field by field into an ACuentaTerceros
 * entity. The entity is tagged with the procedencia code, the voucher UUID and the owning
 * concept's GUID, then handed to the service. A null section adds nothing. Both variants build the
 * same entity, and any error is logged rather than rethrown.
 */
using Common.src.Entidades;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Negocio.src.Contratos;
using Negocio.src.Mapping.CFDIApi;
using Negocio.src.Servicio.CFDI.Comprobante;
using System;
using System.Data;
using System.Threading.Tasks;
using Common.src.Enum;
using Common.Loggin;

namespace Negocio.src.Agregados.CFDI.ConceptosAdapter
{
    public class LoadACuentaTerceros
    {
        private IDbConnection _conection;
        private readonly Configuracion configuracion;
        private IACuentaTercercosService _conceptoPorCuentaTerceroService;

        //Inicializador del objeto
        public LoadACuentaTerceros(IDbConnection connection,Configuracion configuracion, IACuentaTercercosService conceptoPorCuentaTerceroService = null)
        {
            _conection = connection;
            this.configuracion = configuracion;
            // If no service is injected, an ACuentaTercercosService is built on the stored
            // connection and the configuration.
            this._conceptoPorCuentaTerceroService = conceptoPorCuentaTerceroService == null ? new ACuentaTercercosService(_conection,configuracion) : conceptoPorCuentaTerceroService;
        }

        /// <summary> 
        /// Metodo que carga el apartado a Cuenta de Terceros del concepto 
        /// </summary>
        /// <param name="porCuentadeTerceros">Represnta el apartado a Cuenta de Terceros del concepto</param>
        /// <param name="TipoProcedencia">Representa el tipo de precedencia</param>
        /// <param name="UUID">Representa la clave UUID del concepto</param>
        /// <param name="idGuidConcepto">Representa el id Guid del concepto</param>
        public void LoadCFDIToService(global::CFDI.src.ACuentaTercerosCFDI porCuentadeTerceros, TipoProcedencia TipoProcedencia,string UUID,string idGuidConcepto)
        {
            // The entity is created before the null check, so when the section is null it is
            // simply dropped and the service is never called.
            ACuentaTerceros concepto = new ACuentaTerceros();
            try
            {
                if (porCuentadeTerceros != null)
                {
                    // The values are copied exactly as the getters return them. No checks on the
                    // RFC, regimen or domicilio fiscal happen here.
                    concepto.RfcACuentaTerceros= porCuentadeTerceros.getRfcACuentaTerceros();
                    concepto.NombreACuentaTerceros = porCuentadeTerceros.getNombreACuentaTerceros();
                    concepto.RegimenFiscalACuentaTerceros = porCuentadeTerceros.getRegimenFiscalACuentaTerceros();
                    concepto.DomicilioFiscalACuentaTerceros = porCuentadeTerceros.getDomicilioFiscalACuentaTerceros();
                    // Procedencia is stored as the string that ParseTipoProcedencia produces for
                    // the enum value, not as the enum itself.
                    concepto.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                    concepto.UUID = UUID;
                    // The concept GUID is the only link back to the parent concept, because this
                    // entity gets no id of its own in this method.
                    concepto.IdGuidConcepto = idGuidConcepto;
                    _conceptoPorCuentaTerceroService.add(concepto);
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Eror en cargar ACuentaTerceros | " + ex.Message);
            }
        }

        public async Task LoadCFDIToServiceAsync(global::CFDI.src.ACuentaTercerosCFDI porCuentadeTerceros, TipoProcedencia TipoProcedencia, string UUID, string idGuidConcepto)
        {
            ACuentaTerceros concepto = new ACuentaTerceros();
            try
            {
                if (porCuentadeTerceros != null)
                {
                    Guid guid = Guid.NewGuid();
                    concepto.RfcACuentaTerceros = porCuentadeTerceros.getRfcACuentaTerceros();
                    concepto.NombreACuentaTerceros = porCuentadeTerceros.getNombreACuentaTerceros();
                    concepto.RegimenFiscalACuentaTerceros = porCuentadeTerceros.getRegimenFiscalACuentaTerceros();
                    concepto.DomicilioFiscalACuentaTerceros = porCuentadeTerceros.getDomicilioFiscalACuentaTerceros();
                    concepto.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                    concepto.UUID = UUID;
                    concepto.IdGuidConcepto = idGuidConcepto;
                    // A failure in addAsync is rethrown at the await and caught below, so the
                    // async path logs the same way as the sync one.
                    await _conceptoPorCuentaTerceroService.addAsync(concepto);
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Eror en cargar Impuestos | " + ex.Message);
            }
        }

        
    }
    
}
