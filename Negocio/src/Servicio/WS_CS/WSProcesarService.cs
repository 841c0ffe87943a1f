/*
 * Processes one record at a time, described by a ParametrosManagerCSReporter: parses its XML into
 * a Comprobante or a Retencion, derives the movement and origin type, copies the cancellation
 * fields from the metadata, and hands the parameters to a new CSReporterManager to orchestrate.
 * procesar and procesarAsync serve WS downloads, and only procesar sends retentions down a path of
 * their own; procesarAutomatico and procesarAutomaticoAsync parse only records of origin
 * InformacionLocal. After orchestration extrarResumenConsulta may add one to a summary counter
 * that lives as long as the instance. The parsed document, the manager and tipoInfo are fields
 * shared by every call, so calls on one instance must not overlap.
 */
using Common.src.Enum;
using Common.src.Model;
using Common.src.Utilerias;
using CFDI.src;

using CFDI.src.Complementos;
using CFDI.src.Complementos.IO;

using Negocio.src.Builder;
using Negocio.src.Impl.Manager;
using System;
using System.Threading.Tasks;
using System.Timers;
using Common.Enum;
using API.CFDI.src.Retenciones;

// IMPLEMENTACIONES
namespace Negocio.src.Servicio.WS_CS
{
    public class WSProcesarService : IWSProcesarService
    {
        //===================================
        //          Atributos
        //===================================
        private ResumenDescargaTotal _resumenDescargaTotal;
        /// <summary>
        /// Replaced by a new CSReporterManager on every call; extrarResumenConsulta reads it
        /// afterwards and checks isBloqueado on it, so it must hold the manager of the current
        /// record.
        /// </summary>
        private Impl.IManager _manager;
        /// <summary>
        /// Starts as XMLWS and, being a field, keeps the last value any call assigned; a branch
        /// that assigns nothing passes that earlier value to addTipoOrigenInformacion. Example: in
        /// procesar, an empty url with a status other than cancelado or vigente leaves the previous
        /// record's value in place.
        /// </summary>
        private TipoDatoInformacion tipoInfo = TipoDatoInformacion.XMLWS;
        /// <summary>
        /// isComprobante and isRetencion are read from this same instance right after the matching
        /// parse call, so each parse and its query must stay paired and in that order.
        /// </summary>
        private IDeserializaCFDIFactory _deserializador = new DeserializaCFDIFactory();
        /// <summary>
        /// _comprobante and _retencion are cleared at the start of each call, so they hold only the
        /// document parsed by the current call.
        /// </summary>
        private Comprobante _comprobante = null;
        /// <summary>
        /// Set only by the retention branch of procesar; the other three processing methods neither
        /// clear nor read it.
        /// </summary>
        private API.CFDI.src.Retenciones.Retencion _retencion = null;
        //===================================
        //          Constuctores
        //===================================
        public WSProcesarService(
            IDeserializaCFDIFactory deserializador = null
        )
        {
            // A null argument, the default, falls back to a new factory, replacing the one the
            // field initializer already created.
            this._deserializador = deserializador ?? new DeserializaCFDIFactory();
            // Created once per instance; its counts accumulate over every call made on this
            // instance.
            this._resumenDescargaTotal = new ResumenDescargaTotal();
        }
        //===================================
        //          Métodos
        //===================================       
        
        //Regresa el resumen de la descarga, solo totales
        public ResumenDescargaTotal getResumen()
        {
            // Returns the live object rather than a copy, so later calls keep changing the counts
            // the caller holds.
            return this._resumenDescargaTotal;
        }

        /// <summary>
        /// Processes one record synchronously. It returns true once orchestration and the summary
        /// update finish and never returns false: every failure leaves through the catch as an
        /// exception.
        /// </summary>
        public bool procesar( ParametrosManagerCSReporter parametrosManagerCSReporter)
        {
            try
			        {
                // The movement stays empty unless a branch below computes or copies one, and the
                // empty value is still passed to addMovimiendo; for example a DescargaXML file
                // that did not parse as a Comprobante stores "".
                string movimiento = "";
                string motivo = "";
                string uuidRelacion = "";
                string cancelable = "";
                string estatusCancelacion = "";
                bool isComprobante = false;
                bool isRetencion = false;
                bool isCorrecto = false;
                // extrarResumenConsulta reads _comprobante, so clearing it here keeps a
                // metadata-only record from being counted by the previous record's document type.
                this._comprobante = null;
                this._retencion = null;
                // Example: metadata tipo "Retencion" upper-cases to "RETENCION" and takes the
                // retention branch at the end of the method; with no metadata at all the ?. yields
                // null, null differs from "RETENCION", and the record takes the CFDI path.
                if (parametrosManagerCSReporter.getCFDIMetaWSSat()?.tipo.ToUpper() != "RETENCION")
                {

			          // Records of the DescargaWSSATCS procedencia get their movement and origin
			          // type computed here.
			          if (parametrosManagerCSReporter.getTipoProcedencia() == TipoProcedencia.DescargaWSSATCS)
                {
				        
			            // When the XML itself was downloaded, the movement is derived from the
			            // metadata RFCs, whereas the other origins below derive it from the parsed
			            // document's RFCs.
			            if (parametrosManagerCSReporter.getTipoOrigen() == TipoOrigen.DescargaXML)
                  {
                   
                              // A record that is not metadata-only may still lack a file; the two
                              // path checks keep the parse from running on a null or empty path,
                              // and _comprobante then stays null.
                              if (!parametrosManagerCSReporter.getIsMetadata())
                              {
                                   if (parametrosManagerCSReporter.getPathXML() != null)
                                              {
                                                   if (parametrosManagerCSReporter.getPathXML() != "")
                                                   {
                                                        _comprobante = this._deserializador.selectTypeOfCFDI(parametrosManagerCSReporter.getPathXML());
                                                        isComprobante = this._deserializador.isComprobante();
                                                   }
                                               }
                                               

                                               // The movement is recomputed only when the file
                                               // parsed as a Comprobante; getMovimiento2 receives
                                               // the incoming movement first, then the metadata
                                               // emisor and receptor RFCs and the company RFC.
                                               if (isComprobante)
                                               {

                                                    movimiento = MovimientoUtil.getMovimiento2(parametrosManagerCSReporter.getMovimiendo()
                                                ,  parametrosManagerCSReporter.getCFDIMetaWSSat().emisor.rfc
                                                , parametrosManagerCSReporter.getCFDIMetaWSSat().receptor.rfc
                                                , parametrosManagerCSReporter.getRFCEmpresa());

                                               }

                                                  // Examples: a non-empty url with a non-empty path
                                                  // gives XMLWS; an empty url with status "Cancelado"
                                                  // lowers to "cancelado" and gives CANCELADOWS; a
                                                  // non-empty url with an empty path string matches
                                                  // neither test and falls to VIGENTEWS in the last
                                                  // else.
                                                  if (parametrosManagerCSReporter.getCFDIMetaWSSat().url != "" && parametrosManagerCSReporter.getPathXML() != null && parametrosManagerCSReporter.getPathXML() != "")
                                                  {
                                                        tipoInfo = TipoDatoInformacion.XMLWS;
                                                  }
                                                   else if (parametrosManagerCSReporter.getCFDIMetaWSSat().url == "" || parametrosManagerCSReporter.getPathXML() == null)
                                                   {

                                                        if (parametrosManagerCSReporter.getCFDIMetaWSSat().status.ToLower() == "cancelado")
                                                        {

                                                             tipoInfo = TipoDatoInformacion.CANCELADOWS;

                                                        }
                                                        else if (parametrosManagerCSReporter.getCFDIMetaWSSat().status.ToLower() == "vigente")
                                                        {

                                                             tipoInfo = TipoDatoInformacion.VIGENTEWS;

                                                        }
                                                   }
                                                   else
                                                   {
                                                        tipoInfo = TipoDatoInformacion.VIGENTEWS;    
                                                   }

                              }
                              else
                              {

                                   // Metadata-only records keep the movement they arrived with and
                                   // are tagged VIGENTEWS whatever their status.
                                   tipoInfo = TipoDatoInformacion.VIGENTEWS;
                                   movimiento = parametrosManagerCSReporter.getMovimiendo();

                              }

                              //Agregar parametros al manager
                              parametrosManagerCSReporter.addMovimiendo(movimiento);
                              // The origin type is recorded only in the DescargaXML branch. The
                              // branch below (any other origin) sets tipoInfo but never passes it on.
                              parametrosManagerCSReporter.addTipoOrigenInformacion(tipoInfo);

                      }
                      else {
                                    
                              // On any origin other than DescargaXML the parse runs without a path
                              // check, and the movement comes from the parsed document rather than
                              // from the metadata.
                              if (!parametrosManagerCSReporter.getIsMetadata())
                              {

                                   _comprobante = this._deserializador.selectTypeOfCFDI(parametrosManagerCSReporter.getPathXML());
                                   isComprobante = this._deserializador.isComprobante();

                                   //Obtener tipo de movimiento
                                   if (isComprobante)
                                   {

                                        // With an empty company RFC the incoming movement is kept
                                        // unchanged; a null company RFC is not equal to "" and
                                        // takes the else branch, passing null to getMovimiento.
                                        if (parametrosManagerCSReporter.getRFCEmpresa() == "")
                                        {

                                             movimiento = parametrosManagerCSReporter.getMovimiendo();

                                        }
                                        else
                                        {

                                             // The ?. chains pass null for a missing emisor,
                                             // receptor or RFC instead of throwing.
                                             movimiento =  MovimientoUtil.getMovimiento(0
                                                            , this._comprobante.getEmisor()?.getRFC()?.getRFC()
                                                            , this._comprobante.getReceptor()?.getRFC()?.getRFC()
                                                            , parametrosManagerCSReporter.getRFCEmpresa());;

                                         }
                                   }
                                        
                                   if (parametrosManagerCSReporter.getPathXML() != null || parametrosManagerCSReporter.getPathXML() != "" )
                                   {

                                        tipoInfo = TipoDatoInformacion.XMLWS;

                                   }
                                   else if (parametrosManagerCSReporter.getCFDIMetaWSSat().url == "" || parametrosManagerCSReporter.getPathXML() == null)
                                   {

                                        if (parametrosManagerCSReporter.getCFDIMetaWSSat().status.ToLower() == "cancelado")
                                        {

                                             tipoInfo = TipoDatoInformacion.CANCELADOWS;

                                        }
                                        else if(parametrosManagerCSReporter.getCFDIMetaWSSat().status.ToLower() == "vigente")
                                        {

                                             tipoInfo = TipoDatoInformacion.VIGENTEWS;

                                        }
                                   }
                                   else
                                   {
                                        tipoInfo = TipoDatoInformacion.VIGENTEWS;
                                   }
                              }

                              parametrosManagerCSReporter.addMovimiendo(movimiento);

                      }
			    }
			              else
                      {
                    
                                   // Other procedencias only parse the document; metadata-only records
                                   // have none and get the origin type instead, as in procesarAsync.
                                   if (!parametrosManagerCSReporter.getIsMetadata())
                                   {
                                        _comprobante = this._deserializador.selectTypeOfCFDI(parametrosManagerCSReporter.getPathXML());
                                        isComprobante = this._deserializador.isComprobante();
                                   }
                                   else
                                   {
                                        tipoInfo = TipoDatoInformacion.VIGENTEWS;
                                        parametrosManagerCSReporter.addTipoOrigenInformacion(tipoInfo);
                                   }

                       }

			             
                            // Only a document parsed in this call is held here, since the field
                            // is reset on entry.
                            if(this._comprobante != null)
                            {
                              parametrosManagerCSReporter.addComprobanteCFDI(_comprobante);
                            }

                            //Cancelacion
                            motivo = parametrosManagerCSReporter.getCFDIMetaWSSat()?.cancelacion.motivo;
                            uuidRelacion = parametrosManagerCSReporter.getCFDIMetaWSSat()?.cancelacion.uuidSustitucion;
                            cancelable = parametrosManagerCSReporter.getCFDIMetaWSSat()?.cancelacion.cancelable;
                            estatusCancelacion = parametrosManagerCSReporter.getCFDIMetaWSSat()?.cancelacion.status;
                            // All four cancellation values are put on the parameters before the
                            // manager receives them; with no metadata each value is null and is
                            // still passed on as null.
                            parametrosManagerCSReporter.addMotivo(motivo);
                            parametrosManagerCSReporter.addUUIDRelacion(uuidRelacion);
                            parametrosManagerCSReporter.addCancelable(cancelable);
                            parametrosManagerCSReporter.addEstatusCancelacion(estatusCancelacion);

                            //Ejecutar orquestación con manager
                            this._manager =  new Impl.Manager.CSReporterManager(parametrosManagerCSReporter,parametrosManagerCSReporter.getConnection());
                            // A manager is built per record from the filled parameters and their
                            // connection; orquestar has to run before extrarResumenConsulta, which
                            // checks isBloqueado on this same manager.
                            this._manager.orquestar();

                            //Separar Ingresos de Egreso de Retención
                            this.extrarResumenConsulta(parametrosManagerCSReporter);


                            // Reached only when every step above returned without throwing.
                            isCorrecto = true;
                   }
                   else
                   {
                                   // Retention records are parsed only for a non-null, non-empty
                                   // path; otherwise _retencion stays null and nothing is
                                   // attached.
                                   if (parametrosManagerCSReporter.getPathXML() != null)
                                   {
                                        if (parametrosManagerCSReporter.getPathXML() != "")
                                        {
                                             _retencion = this._deserializador.selectTypeOfRetencion(parametrosManagerCSReporter.getPathXML());
                                             isRetencion = this._deserializador.isRetencion();
                                        }
                                   }             
     
                                   // _comprobante stays null on this path, which is what makes
                                   // extrarResumenConsulta fall back to the metadata tipo and
                                   // count the record as a retention.
                                   if(this._retencion != null)
                                   {
                                     parametrosManagerCSReporter.addRetencion(_retencion);
                                   }   

                                   // The movement is computed from the metadata RFCs even when no
                                   // file was parsed; ?. on emisor and receptor passes null for a
                                   // missing party.
                                   movimiento =  MovimientoUtil.getMovimiento(0
                                                  , parametrosManagerCSReporter.getCFDIMetaWSSat()?.emisor?.rfc
                                                  , parametrosManagerCSReporter.getCFDIMetaWSSat()?.receptor?.rfc
                                                  , parametrosManagerCSReporter.getRFCEmpresa());;
                                   // The procedencia is overwritten with Retenciones before
                                   // orchestration, whatever value the record arrived with. This
                                   // path adds neither the cancellation fields nor an origin type.
                                   parametrosManagerCSReporter.addTipoProcedencia(TipoProcedencia.Retenciones);
		                             parametrosManagerCSReporter.addMovimiendo(movimiento);

                                   //Ejecutar orquestación con manager
                                   this._manager =  new Impl.Manager.CSReporterManager(parametrosManagerCSReporter,parametrosManagerCSReporter.getConnection());
                                   // Same order as the CFDI path: orchestrate first, then update
                                   // the summary from the same manager.
                                   this._manager.orquestar();

                                   //Separar Ingresos de Egreso de Retención
                                   this.extrarResumenConsulta(parametrosManagerCSReporter);


                                   isCorrecto = true;
                   }
               
				        return isCorrecto;
			       }
			       catch (Exception e)
			       {
				        // Callers receive a plain Exception carrying only the message text; the
				        // original exception type, inner exception and stack trace are not carried
				        // over.
				        throw new Exception(e.Message);
			       }
        }

        /// <summary>
        /// Follows the CFDI path of procesar, but with no retention branch, so every record goes
        /// through the CFDI steps; the work runs on a thread-pool task and the manager is
        /// orchestrated with orquestarAsync. It returns true or throws.
        /// </summary>
        public async Task<bool> procesarAsync(ParametrosManagerCSReporter parametrosManagerCSReporter)
        {
         try
			        {
                 string movimiento = "";
                 bool isComprobante = false;
                 bool isCorrecto = false;
                 // _retencion is left as is because nothing in this method reads or sets it.
                 this._comprobante = null;
                 string motivo = "";
                 string uuidRelacion = "";
                 string cancelable = "";
                 string estatusCancelacion = "";
                        // Task.Run moves the whole body, synchronous parsing included, onto the
                        // thread pool; the lambda captures these locals and this instance's
                        // fields, so its writes to _comprobante, _manager and tipoInfo are visible
                        // to extrarResumenConsulta inside the same task.
                        Task tasks = Task.Run(async () =>
                        {

                            if (parametrosManagerCSReporter.getTipoProcedencia() == TipoProcedencia.DescargaWSSATCS)
                                    {
				                            // For downloaded XML the origin type here depends only
				                            // on whether a path exists, not on url or status as in
				                            // procesar; the movement is still derived from the
				                            // metadata RFCs.
				                            if (parametrosManagerCSReporter.getTipoOrigen() == TipoOrigen.DescargaXML)
                                        {

                                                if (!parametrosManagerCSReporter.getIsMetadata())
                                                {
                                                              if (parametrosManagerCSReporter.getPathXML() != null)
                                                              {
                                                                    if (parametrosManagerCSReporter.getPathXML() != "")
                                                                    {
                                                                             // This branch parses synchronously, while the two
                                                                             // other parsing branches of this method await
                                                                             // selectTypeOfCFDIAsync.
                                                                             _comprobante = this._deserializador.selectTypeOfCFDI(parametrosManagerCSReporter.getPathXML());
                                                                             isComprobante = this._deserializador.isComprobante();
                                                                    }
                                                              }

                                                              // With no path, tipoInfo is set to VIGENTEWS.
                                                              if (parametrosManagerCSReporter.getPathXML() != null && parametrosManagerCSReporter.getPathXML() != "")
                                                              {
                                                                         tipoInfo = TipoDatoInformacion.XMLWS;
                                                              }
                                                              else
                                                              {
                                                                         tipoInfo = TipoDatoInformacion.VIGENTEWS;
                                                              }
                                                              

                                                              if (isComprobante)
                                                              {

                                                                 // Recomputed only when the file parsed as a
                                                                 // Comprobante; otherwise the empty movement is
                                                                 // stored.
                                                                 movimiento = MovimientoUtil.getMovimiento2(parametrosManagerCSReporter.getMovimiendo()
                                                                                                          , parametrosManagerCSReporter.getCFDIMetaWSSat().emisor.rfc
                                                                                                          , parametrosManagerCSReporter.getCFDIMetaWSSat().receptor.rfc
                                                                                                          , parametrosManagerCSReporter.getRFCEmpresa());

                                                              }
                                                }
                                                else
                                                {

                                                     // Metadata-only records keep the movement they
                                                     // arrived with and are tagged VIGENTEWS whatever
                                                     // their status.
                                                     tipoInfo = TipoDatoInformacion.VIGENTEWS;
                                                     movimiento = parametrosManagerCSReporter.getMovimiendo();

                                                 }

                                                //Agregar parametros al manager
                                                parametrosManagerCSReporter.addMovimiendo(movimiento);
                                                parametrosManagerCSReporter.addTipoOrigenInformacion(tipoInfo);

                                        }
                                        else
                                        {
                                                // The parse awaits selectTypeOfCFDIAsync without a
                                                // path check, and the movement follows the same
                                                // company RFC rule as procesar: an empty company RFC
                                                // keeps the incoming movement.
                                                if (!parametrosManagerCSReporter.getIsMetadata())
                                                {

                                                     _comprobante = await this._deserializador.selectTypeOfCFDIAsync(parametrosManagerCSReporter.getPathXML());
                                                     isComprobante = this._deserializador.isComprobante();

                                                     //Obtener tipo de movimiento

                                                     if (isComprobante)
                                                     {

                                                          if (parametrosManagerCSReporter.getRFCEmpresa() == "")
                                                          {

                                                               movimiento = parametrosManagerCSReporter.getMovimiendo();

                                                          }
                                                          else
                                                          {

                                                               // The ?. chains pass null for a missing emisor,
                                                               // receptor or RFC instead of throwing.
                                                               movimiento = MovimientoUtil.getMovimiento(0
                                                                                              , this._comprobante.getEmisor()?.getRFC()?.getRFC()
                                                                                              , this._comprobante.getReceptor()?.getRFC()?.getRFC()
                                                                                              , parametrosManagerCSReporter.getRFCEmpresa());

                                                          }
                                                     }



                                                     if (parametrosManagerCSReporter.getPathXML() != null || parametrosManagerCSReporter.getPathXML() != "")
                                                     {

                                                          tipoInfo = TipoDatoInformacion.XMLWS;

                                                     }
                                                     else if (parametrosManagerCSReporter.getCFDIMetaWSSat().url == "" || parametrosManagerCSReporter.getPathXML() == null)
                                                     {

                                                          if (parametrosManagerCSReporter.getCFDIMetaWSSat().status.ToLower() == "cancelado")
                                                          {

                                                               tipoInfo = TipoDatoInformacion.CANCELADOWS;

                                                          }
                                                          else if (parametrosManagerCSReporter.getCFDIMetaWSSat().status.ToLower() == "vigente")
                                                          {

                                                               tipoInfo = TipoDatoInformacion.VIGENTEWS;

                                                          }
                                                     }
                                                     else
                                                     {
                                                          tipoInfo = TipoDatoInformacion.VIGENTEWS;
                                                     }
                                                }
                                                else
                                                {

                                                     // Metadata-only records on this origin are tagged
                                                     // VIGENTEWS and keep their incoming movement.
                                                     tipoInfo = TipoDatoInformacion.VIGENTEWS;
                                                     movimiento = parametrosManagerCSReporter.getMovimiendo();

                                                 }

                                                parametrosManagerCSReporter.addMovimiendo(movimiento);
                                                // Both values are stored here, whereas the matching
                                                // branch of procesar stores only the movement.
                                                parametrosManagerCSReporter.addTipoOrigenInformacion(tipoInfo);
                                        }
			                   }
			                   else
                         {
                                             if(!parametrosManagerCSReporter.getIsMetadata())
                                             {

                                                  // Records of other procedencias are parsed with no
                                                  // path check and get no movement when they carry a
                                                  // document.
                                                  _comprobante = await this._deserializador.selectTypeOfCFDIAsync(parametrosManagerCSReporter.getPathXML());
                                                  isComprobante = this._deserializador.isComprobante();
                                             }
                                             else
                                             {
									                              //Setear informacion del Manager
                                                  tipoInfo = TipoDatoInformacion.VIGENTEWS;
                                                  // Unlike procesar, a metadata-only record of another
                                                  // procedencia also has its incoming movement stored
                                                  // again along with the origin type.
                                                  movimiento = parametrosManagerCSReporter.getMovimiendo();
                                                  parametrosManagerCSReporter.addMovimiendo(movimiento);
                                                  parametrosManagerCSReporter.addTipoOrigenInformacion(tipoInfo);
                                             }
                          }
			              
                        if(this._comprobante != null)
                        {
                          parametrosManagerCSReporter.addComprobanteCFDI(_comprobante);
                        }

                        //Cancelacion
                        motivo = parametrosManagerCSReporter.getCFDIMetaWSSat()?.cancelacion.motivo;
                        uuidRelacion = parametrosManagerCSReporter.getCFDIMetaWSSat()?.cancelacion.uuidSustitucion;
                        cancelable = parametrosManagerCSReporter.getCFDIMetaWSSat()?.cancelacion.cancelable;
                        estatusCancelacion = parametrosManagerCSReporter.getCFDIMetaWSSat()?.cancelacion.status;
                        // Copied for every record, whichever branch ran above; with no metadata
                        // each value is null.
                        parametrosManagerCSReporter.addMotivo(motivo);
                        parametrosManagerCSReporter.addUUIDRelacion(uuidRelacion);
                        parametrosManagerCSReporter.addCancelable(cancelable);
                        parametrosManagerCSReporter.addEstatusCancelacion(estatusCancelacion);

                        //Ejecutar orquestación con manager
                        this._manager =  new Impl.Manager.CSReporterManager(parametrosManagerCSReporter,parametrosManagerCSReporter.getConnection());
                        // orquestarAsync is awaited inside the task, so the summary below counts
                        // the record only after orchestration completes.
                        await this._manager.orquestarAsync();

                        //Separar Ingresos de Egreso de Retención
                        this.extrarResumenConsulta(parametrosManagerCSReporter);

                        });

					              // WhenAll over this single task behaves like awaiting it
					              // directly; an exception thrown inside the lambda surfaces here
					              // and reaches the catch below.
					              await Task.WhenAll(tasks);
                        // Set only after the task completed without an exception.
                        isCorrecto = true;
				    return isCorrecto;
			          }
			          catch (Exception e)
			       {
				    // As in procesar, only the message text of the original exception is carried
				    // into the new one.
				    throw new Exception(e.Message);
			 }
           
        }

        /// <summary>
        /// Parses a document and derives its movement only for DescargaWSSATCS records of origin
        /// InformacionLocal that are not metadata-only. Every InformacionLocal record of that
        /// procedencia has a movement stored, empty when none was derived; all other records go
        /// straight to the cancellation fields and orchestration with nothing parsed and no
        /// movement stored. It returns true or throws.
        /// </summary>
        public bool procesarAutomatico(ParametrosManagerCSReporter parametrosManagerCSReporter)
        {
            try
			        {
                          string movimiento = "";
                          bool isComprobante = false;
                          bool isCorrecto = false;
                          // Cleared so that a record with nothing to parse cannot attach or be
                          // counted by the previous record's document.
                          this._comprobante = null;
                          string motivo = "";
                          string uuidRelacion = "";
                          string cancelable = "";
                          string estatusCancelacion = "";
                          if (parametrosManagerCSReporter.getTipoProcedencia() == TipoProcedencia.DescargaWSSATCS)
                          {


				                                  if (parametrosManagerCSReporter.getTipoOrigen() == TipoOrigen.InformacionLocal)
                                   {
                                        if (!parametrosManagerCSReporter.getIsMetadata())
                                        {

                                                  if (parametrosManagerCSReporter.getPathXML() != null)
                                                  {
                                                       if (parametrosManagerCSReporter.getPathXML() != "")
                                                       {
                                                              // Parsed only for a non-null, non-empty path;
                                                              // otherwise _comprobante stays null and
                                                              // isComprobante stays false.
                                                              _comprobante = this._deserializador.selectTypeOfCFDI(parametrosManagerCSReporter.getPathXML());
                                                              isComprobante = this._deserializador.isComprobante();
                                                       }
                                                  }

                                                  if (parametrosManagerCSReporter.getPathXML() != null && parametrosManagerCSReporter.getPathXML() != "")
                                                  {
                                                        tipoInfo = TipoDatoInformacion.XMLWS;
                                                  }

                                                  if (isComprobante)
                                                  {

                                                       // The movement is derived from the parameters'
                                                       // GetEmpresas list together with the parsed emisor
                                                       // and receptor RFCs, not from a single company RFC;
                                                       // the ?. chains pass null for a missing party.
                                                       movimiento = MovimientoLocalUtils.ObtenerTipoMovimientoLocal(parametrosManagerCSReporter.GetEmpresas(),
                                                                      this._comprobante.getEmisor()?.getRFC()?.getRFC(),
                                                                      this._comprobante.getReceptor()?.getRFC()?.getRFC());

                                                  }
                                   }

                                   //Agregar parametros al manager
                                   parametrosManagerCSReporter.addMovimiendo(movimiento);

                         }
                 
            }

                          // Only a document parsed in this call is attached here.
                          if (this._comprobante != null)
                            {
                              parametrosManagerCSReporter.addComprobanteCFDI(this._comprobante);
                            }

                                //Cancelacion
                                motivo = parametrosManagerCSReporter.getCFDIMetaWSSat()?.cancelacion.motivo;
                                uuidRelacion = parametrosManagerCSReporter.getCFDIMetaWSSat()?.cancelacion.uuidSustitucion;
                                cancelable = parametrosManagerCSReporter.getCFDIMetaWSSat()?.cancelacion.cancelable;
                                estatusCancelacion = parametrosManagerCSReporter.getCFDIMetaWSSat()?.cancelacion.status;
                                // Copied for every record, including those of other procedencias
                                // or origins; with no metadata each value is null.
                                parametrosManagerCSReporter.addMotivo(motivo);
                                parametrosManagerCSReporter.addUUIDRelacion(uuidRelacion);
                                parametrosManagerCSReporter.addCancelable(cancelable);
                                parametrosManagerCSReporter.addEstatusCancelacion(estatusCancelacion);

                                //Ejecutar orquestación con manager
                                this._manager =  new Impl.Manager.CSReporterManager(parametrosManagerCSReporter, parametrosManagerCSReporter.getConnection());
                                // orquestar has to finish before extrarResumenConsulta, which
                                // checks isBloqueado on this same manager.
                                this._manager.orquestar();

                                //Separar Ingresos de Egreso de Retención
                                this.extrarResumenConsulta(parametrosManagerCSReporter);


                                // Reached only when every step above returned without throwing;
                                // the method never returns false.
                                isCorrecto = true;


                          return isCorrecto;
			        }
			        catch (Exception e)
			        {
				        // Only the message text of the original exception is carried into the new
				        // one.
				        throw new Exception(e.Message);
			        }
        }

        /// <summary>
        /// Same flow as procesarAutomatico, run on a thread-pool task with the manager orchestrated
        /// through orquestarAsync; the parse itself stays synchronous. It returns true or throws.
        /// </summary>
        public async Task<bool> procesarAutomaticoAsync(ParametrosManagerCSReporter parametrosManagerCSReporter)
        {
         try
			        {

                    string movimiento = "";
                    bool isComprobante = false;
                    bool isCorrecto = false;
                    // Cleared before the task starts so the check after the branches sees only a
                    // document parsed for this record.
                    this._comprobante = null;
                    string motivo = "";
                    string uuidRelacion = "";
                    string cancelable = "";
                    string estatusCancelacion = "";


			
                    // The lambda writes the shared fields _comprobante, _manager and tipoInfo,
                    // which extrarResumenConsulta then reads within the same task.
                    Task tasks = Task.Run(async () =>
                    {

                        if (parametrosManagerCSReporter.getTipoProcedencia() == TipoProcedencia.DescargaWSSATCS)
                               {

				                        if (parametrosManagerCSReporter.getTipoOrigen() == TipoOrigen.InformacionLocal)
				                        {
                                            if (!parametrosManagerCSReporter.getIsMetadata())
                                            {

                                                  if (parametrosManagerCSReporter.getPathXML() != null)
                                                  {
                                                       if (parametrosManagerCSReporter.getPathXML() != "")
                                                       {

                                                              // Parsed only for a non-null, non-empty path;
                                                              // otherwise _comprobante stays null.
                                                              _comprobante = this._deserializador.selectTypeOfCFDI(parametrosManagerCSReporter.getPathXML());
                                                              isComprobante = this._deserializador.isComprobante();

                                                   }
                                                  }

                                                  
                                                  if (parametrosManagerCSReporter.getPathXML() != null && parametrosManagerCSReporter.getPathXML() != "")
                                                  {
                                                        tipoInfo = TipoDatoInformacion.XMLWS;
                                                  }
                                                   
                                                  // _comprobante is dereferenced only when the parse
                                                  // reported a Comprobante, so a failed parse leaves
                                                  // the movement empty.
                                                  if (isComprobante) {

                                                  movimiento = MovimientoLocalUtils.ObtenerTipoMovimientoLocal(parametrosManagerCSReporter.GetEmpresas(),
                                                                      this._comprobante.getEmisor()?.getRFC()?.getRFC(),
                                                                      this._comprobante.getReceptor()?.getRFC()?.getRFC());
                                    }
                                            }

                                                //Agregar parametros al manager
                                                parametrosManagerCSReporter.addMovimiendo(movimiento);
                                        }
                                    
			                   }
			              
                        // Attached only when the parse produced a document, so metadata-only
                        // records and other origins pass nothing here.
                        if (this._comprobante != null)
                        {
                              parametrosManagerCSReporter.addComprobanteCFDI(this._comprobante);
                        }
                        

                        //Cancelacion
                        motivo = parametrosManagerCSReporter.getCFDIMetaWSSat()?.cancelacion.motivo;
                        uuidRelacion = parametrosManagerCSReporter.getCFDIMetaWSSat()?.cancelacion.uuidSustitucion;
                        cancelable = parametrosManagerCSReporter.getCFDIMetaWSSat()?.cancelacion.cancelable;
                        estatusCancelacion = parametrosManagerCSReporter.getCFDIMetaWSSat()?.cancelacion.status;
                        // Copied for every record whichever branch ran above; with no metadata
                        // each value is null.
                        parametrosManagerCSReporter.addMotivo(motivo);
                        parametrosManagerCSReporter.addUUIDRelacion(uuidRelacion);
                        parametrosManagerCSReporter.addCancelable(cancelable);
                        parametrosManagerCSReporter.addEstatusCancelacion(estatusCancelacion);

                        //Ejecutar orquestación con manager
                        this._manager =  new Impl.Manager.CSReporterManager(parametrosManagerCSReporter,parametrosManagerCSReporter.getConnection());
                        // Awaited inside the task, so the summary below runs only after
                        // orchestration completes.
                        await this._manager.orquestarAsync();

                        //Separar Ingresos de Egreso de Retención
                        this.extrarResumenConsulta(parametrosManagerCSReporter);

                    });

					              // Awaiting WhenAll over this single task is the same as awaiting
					              // the task; exceptions from the lambda surface here and reach
					              // the catch below.
					              await Task.WhenAll(tasks);
                        isCorrecto = true;
                

                    
				        return isCorrecto;
			        }
			        catch (Exception e)
			            {
				        // Only the message text of the original exception is carried into the new
				        // one.
				        throw new Exception(e.Message);
			            }
           
        }

        /// <summary>
        /// Adds at most one to a single counter, and only when a manager exists and isBloqueado is
        /// false. With metadata whose status is not vigente, ignoring case, the record counts as
        /// cancelled whatever its type. Otherwise the parsed document's type decides and, with no
        /// document, the metadata tipo decides. A type matching none of the listed values adds
        /// nothing, and a null parameters object skips the method entirely.
        /// </summary>
        private void extrarResumenConsulta(ParametrosManagerCSReporter parametros) 
        {
          string tipoComprobante = "";
          if(parametros != null)
          {

            // Read from the field, so this must run in the same call that set _comprobante; null
            // when nothing was parsed, as on the retention path.
            tipoComprobante = this._comprobante?.getTipoComprobante();

            if(this._manager != null)
            {
              // A blocked manager keeps the record out of every counter, the cancelled one
              // included.
              if(!this._manager.isBloqueado())
              {
                if(parametros.getCFDIMetaWSSat() != null)
                {

                  // Example: status "Vigente" lowers to "vigente" and goes on to count by type;
                  // "Cancelado" takes the else branch below and counts as cancelled.
                  if(parametros.getCFDIMetaWSSat().status.ToLower() == "vigente")
                  {

                    if(tipoComprobante != null)
                    {

                      // Both one-letter codes and full words are accepted, in any case: "I" and
                      // "Ingreso" both lower to a value counted as ingreso.
                      tipoComprobante = tipoComprobante.ToLower();

                      if(tipoComprobante == "i" || tipoComprobante == "ingreso")
                      {
                        this._resumenDescargaTotal.addCountIngreso();
                      }
                      else if(tipoComprobante == "e" || tipoComprobante == "egreso")
                      {
                        this._resumenDescargaTotal.addCountEgreso();
                      }
                      else if(tipoComprobante == "n" || tipoComprobante == "nomina")
                      {
                        this._resumenDescargaTotal.addCountNomina();
                      }
                      else if(tipoComprobante == "p" || tipoComprobante == "pago")
                      {
                        this._resumenDescargaTotal.addCountPago();
                      }
                      else if(tipoComprobante == "t" || tipoComprobante == "traslado")
                      {
                        this._resumenDescargaTotal.addCountTraslado();
                      }

                    }
                    else
                    {
                      // Fallback when nothing was parsed. For a retention from procesar, metadata
                      // tipo "RETENCION" lowers to "retencion" and counts as a retention; a null
                      // tipo counts nothing.
                      tipoComprobante = parametros.getCFDIMetaWSSat()?.tipo;
                      if(tipoComprobante != null)
                      {

                        tipoComprobante = tipoComprobante.ToLower();

                        if(tipoComprobante == "i" || tipoComprobante == "ingreso")
                        {
                          this._resumenDescargaTotal.addCountIngreso();
                        }
                        else if(tipoComprobante == "e" || tipoComprobante == "egreso")
                        {
                          this._resumenDescargaTotal.addCountEgreso();
                        }
                        else if(tipoComprobante == "n" || tipoComprobante == "nomina")
                        {
                          this._resumenDescargaTotal.addCountNomina();
                        }
                        else if(tipoComprobante == "p" || tipoComprobante == "pago")
                        {
                          this._resumenDescargaTotal.addCountPago();
                        }
                        else if(tipoComprobante == "t" || tipoComprobante == "traslado")
                        {
                          this._resumenDescargaTotal.addCountTraslado();
                        }
                        else if(tipoComprobante == "retencion")
                        {
                          this._resumenDescargaTotal.addCountRetencion();
                        }

                      }
                    }



                  }
                  else
                  {
                    // Reached for any metadata status other than vigente, without looking at the
                    // document type.
                    this._resumenDescargaTotal?.addCountCancelado();
                  }


                }
                else
                {
                  // Without metadata only the parsed document's type can count the record, no
                  // record counts as cancelled, and with no document nothing is counted.
                  if(tipoComprobante != null)
                  {

                    tipoComprobante = tipoComprobante.ToLower();

                    if(tipoComprobante == "i" || tipoComprobante == "ingreso")
                    {
                      this._resumenDescargaTotal.addCountIngreso();
                    }
                    else if(tipoComprobante == "e" || tipoComprobante == "egreso")
                    {
                      this._resumenDescargaTotal.addCountEgreso();
                    }
                    else if(tipoComprobante == "n" || tipoComprobante == "nomina")
                    {
                      this._resumenDescargaTotal.addCountNomina();
                    }
                    else if(tipoComprobante == "p" || tipoComprobante == "pago")
                    {
                      this._resumenDescargaTotal.addCountPago();
                    }
                    else if(tipoComprobante == "t" || tipoComprobante == "traslado")
                    {
                      this._resumenDescargaTotal.addCountTraslado();
                    }
                    else if(tipoComprobante == "retencion")
                    {
                      this._resumenDescargaTotal.addCountRetencion();
                    }

                  }

                }
              }
            }


          }
        }

    }
}
