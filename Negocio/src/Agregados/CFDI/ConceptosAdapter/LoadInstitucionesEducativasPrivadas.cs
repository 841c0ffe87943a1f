/*
 * Saves the private-school complement of a CFDI concept. The version, student name, education
 * level, CURP, payer RFC and AutRVOE are copied by getter into an InstitucionesEducativasPrivadas
 * entity. The entity is then tagged with the procedencia code, the voucher UUID and the concept
 * GUID and passed to the service. The sync and async methods map the fields identically and differ
 * only in awaiting the add. Null input adds nothing, and exceptions are logged and swallowed.
 */
using Common.src.Entidades.Instituciones_Educativas_Privadas;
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
    public class LoadInstitucionesEducativasPrivadas
    {
        private IDbConnection _conection;
        private readonly Configuracion configuracion;
        private IInstitucionesEducativasPrivadasService _InstitucionesEducativasPrivadasService;

        //Inicializador del objeto
        public LoadInstitucionesEducativasPrivadas(IDbConnection connection,Configuracion configuracion,IInstitucionesEducativasPrivadasService institucionesEducativasPrivadasService = null)
        {
            _conection = connection;
            this.configuracion = configuracion;
            // When the service argument is null, an InstitucionesEducativasPrivadasService is
            // built from the same connection and configuration.
            this._InstitucionesEducativasPrivadasService = institucionesEducativasPrivadasService == null? new InstitucionesEducativasPrivadasService(_conection,configuracion):institucionesEducativasPrivadasService;
        }

        /// <summary> 
        ///  Metodo que se encarga de cargar los datos del apartado instituciones educativas privadas
        /// </summary>
        /// <param name="porCuentadeTerceros">Representa las Instituciones Educativas Privadas</param>
        /// <param name="TipoProcedencia">Representa el tipo de precedencia del comprobante</param>
        /// <param name="UUID">Representa la clave uuid del comprobante</param>
        /// <param name="idGuidConcepto">Representa el id Guid del concepto</param>
        public void LoadCFDIToService(global::CFDI.src.Complementos.InstitucionesEducativasPrivadas.InstitucionesEducativasPrivadas porCuentadeTerceros, TipoProcedencia TipoProcedencia, string UUID,string idGuidConcepto)
        {
            // The entity exists before the null check, so when the complement is absent it is
            // discarded without any call to the service.
            InstitucionesEducativasPrivadas concepto = new InstitucionesEducativasPrivadas();
            try
            {
                if (porCuentadeTerceros != null)
                {
                    // Each value is copied as the parser returned it. No check or reformatting of
                    // the CURP or RFC happens here, so whatever the getters give is what the
                    // service receives.
                    concepto.Version = porCuentadeTerceros.getVersion();
                    concepto.NombreAlumno = porCuentadeTerceros.getNombreAlumno();
                    concepto.NivelEducativo = porCuentadeTerceros.getNivelEducativo();
                    concepto.CURP = porCuentadeTerceros.getCURP();
                    concepto.RfcPago = porCuentadeTerceros.getRfcPago();
                    concepto.AutRVOE = porCuentadeTerceros.getAutRVOE();
                    // Procedencia becomes the string code returned by ParseTipoProcedencia rather
                    // than the enum value.
                    concepto.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                    concepto.UUID = UUID;
                    // The concept GUID ties this record to its parent concept, and no id of its
                    // own is assigned here.
                    concepto.IdGuidConcepto = idGuidConcepto;
                    _InstitucionesEducativasPrivadasService.add(concepto);
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Eror en cargar Instituciones Educativas Privadas | " + ex.Message);
            }
        }

        public async Task LoadCFDIToServiceAsync(global::CFDI.src.Complementos.InstitucionesEducativasPrivadas.InstitucionesEducativasPrivadas porCuentadeTerceros, TipoProcedencia TipoProcedencia, string UUID, string idGuidConcepto)
        {
            InstitucionesEducativasPrivadas concepto = new InstitucionesEducativasPrivadas();
            try
            {
                if (porCuentadeTerceros != null)
                {
                    Guid guid = Guid.NewGuid();
                    concepto.Version = porCuentadeTerceros.getVersion();
                    concepto.NombreAlumno = porCuentadeTerceros.getNombreAlumno();
                    concepto.NivelEducativo = porCuentadeTerceros.getNivelEducativo();
                    concepto.CURP = porCuentadeTerceros.getCURP();
                    concepto.RfcPago = porCuentadeTerceros.getRfcPago();
                    concepto.AutRVOE = porCuentadeTerceros.getAutRVOE();
                    concepto.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                    concepto.UUID = UUID;
                    concepto.IdGuidConcepto = idGuidConcepto;
                    // An exception from addAsync is rethrown by the await and logged by the catch
                    // below, just as in the synchronous method.
                    await _InstitucionesEducativasPrivadasService.addAsync(concepto);
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Eror en cargar Instituciones Educativas Privadas | " + ex.Message);
            }
        }

    }
}
