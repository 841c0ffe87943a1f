/*
 * Waits for a CS web-service query to finish by polling it every five seconds. On each round it
 * shows the found count and status through a progress worker and checks the connection. When the
 * query ends, a failure reported by the service is turned into an exception; otherwise the worker
 * is stopped and the method returns. The async variant runs the same loop on a thread-pool task
 * and awaits it. getIdContracion reads the contracting id from the same service.
 */
namespace TalleVex.src.Impl;

using TalleVex.src.Utilerias.Worker;
using Common.src.Enum;
using Common.src.Utilerias;
using Negocio.src.Models.Builders;
using Negocio.src.Servicio.WS_CS;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Common.Loggin;
public class ProgresoImpl : IProgresoImpl
{

    private DoWorkerFormInfoCarga _doWorker;
    private IWSConsultarService  _wsCSService;
    private readonly ConsultaParametrosCS  _consultaParametrosCS;
    /// <summary>
    /// Optional prefix placed above the found count and status in the worker message; when null,
    /// only the count and status are shown.
    /// </summary>
    private string _mensaje;

    /// <summary>
    /// Constructor de la implementacion progreso
    /// </summary>
    /// <param name="wsConsutaService">Servicio WS</param>
    /// <param name="consultaParametrosCS">Parametros de la consulta</param>
    /// <param name="mensaje">Mensaje parametrico desde la vista</param>
    public ProgresoImpl(IWSConsultarService wsConsutaService, ConsultaParametrosCS consultaParametrosCS, string mensaje = null) 
    {
        _doWorker = new DoWorkerFormInfoCarga();
        _wsCSService = wsConsutaService;
        _consultaParametrosCS = consultaParametrosCS;
        _mensaje = mensaje;
    }

    /// <summary>
    /// Implementacion progreso
    /// </summary>
    public void progreso() 
    {
        try
        {
            _doWorker.startThread();
            _doWorker.Mensaje = "Verificando el progreso...";
            // The termination check comes before the first sleep, so an already finished query
            // returns without waiting.
            while (!_wsCSService.isTerminada())
            {
                Thread.Sleep(5000);

                string status = _wsCSService.getStatus();
                int encontrados = _wsCSService.getEncontrado();

                if (_mensaje != null)
                {
                    _doWorker.Mensaje = _mensaje;
                    LoggerService.LogInfo("Encontrados hasta el momento: " + encontrados);
                    LoggerService.LogInfo("Estatus: " + status);

                    // Example with _mensaje "Consultando" and 12 found: the worker shows three
                    // lines, the prefix, "Encontrados hasta el momento: 12" and the status line.
                    _doWorker.Mensaje = _mensaje + Environment.NewLine 
                        + "Encontrados hasta el momento: " + encontrados + Environment.NewLine
                        + "Estatus: " + status;
                }
                else
                {
                    LoggerService.LogInfo("Encontrados hasta el momento: " + encontrados);
                    LoggerService.LogInfo("Estatus: " + status);

                    _doWorker.Mensaje = "Encontrados hasta el momento: " + encontrados + Environment.NewLine
                     + "Estatus: " + status;
                }

                // Runs once per round. If it throws, the loop ends and the outer catch stops the
                // worker and rethrows.
                VerificarConexion.IsConexionThrowNullConnection();
                
            }

            // A finished query can still have failed. This throw goes through the catch below,
            // which stops the worker before rethrowing the same message.
            if (_wsCSService.isFallo())
            {
                throw new Exception("Hubo un error en la consulta.");
            }

            _doWorker.stopThread();
        }
        catch (Exception ex)
        {
            _doWorker.stopThread();
            throw new Exception(ex.Message);
        }
    }

    /// <summary>
    /// Implementacion progreso asincrono
    /// </summary>
    public async Task progresoAsync()
    {
        List<Task> tasks = new List<Task>();
        try
        {
            _doWorker.startThread();
            _doWorker.Mensaje = "Verificando el progreso...";
            
            // The loop runs inside Task.Run, and Thread.Sleep blocks that pool thread for five
            // seconds on each round instead of yielding it.
            tasks.Add(
                Task.Run(async () =>
                {
                    while (!await _wsCSService.isTerminadaAsync())
                    {
                        Thread.Sleep(5000);

                        
                        string status = await _wsCSService.getStatusAsync();
                        int encontrados = _wsCSService.getEncontrado();

                        if (_mensaje != null)
                        {
                            _doWorker.Mensaje = _mensaje;
                            LoggerService.LogInfo("Encontrados hasta el momento: " + encontrados);
                            LoggerService.LogInfo("Estatus: " + status);

                            _doWorker.Mensaje = _mensaje + Environment.NewLine 
                                + "Encontrados hasta el momento: " + encontrados + Environment.NewLine 
                                + "Estatus: " + status;
                        }
                        else
                        {
                            LoggerService.LogInfo("Encontrados hasta el momento: " + encontrados);
                            LoggerService.LogInfo("Estatus: " + status);

                            _doWorker.Mensaje = "Encontrados hasta el momento: " + encontrados + Environment.NewLine 
                                + "Estatus: " + status;
                        }

                        VerificarConexion.IsConexionThrowNullConnection();

                    }
                })

            );


            // Exceptions from the loop, including a failed connection check, surface here and
            // reach the catch.
            await Task.WhenAll(tasks.ToArray());

            if (await _wsCSService.isFalloAsync())
            {
                throw new Exception("Hubo un error en la consulta.");
            }

            _doWorker.stopThread();
        }
        catch (Exception ex)
        {
            _doWorker.stopThread();
            throw new Exception( ex.Message);
        }

    }

    /// <summary>
    /// Recupera el id de contratacion
    /// </summary>
    /// <returns>Devuelve el ID de contratacion</returns>
    public string getIdContracion()
    {
        // Returns an empty string when no WS service was given.
        string id = "";
        if(_wsCSService != null)
        {
            id = _wsCSService.getIdContratacion();
        }

        return id;
    }
}
