/*
 * Exposes a settable message and CancellationTokenSource alongside start and stop calls.
 */
using System.Threading;

namespace TalleVex.src.Utilerias.Worker
{
    //Crear worker con trabajode thread
    public interface IDoWorker
    {

        string Mensaje { get; set; }
        CancellationTokenSource CancellationTokenSource { get; set; }
        void startThread();
        void stopThread();


    }


}
