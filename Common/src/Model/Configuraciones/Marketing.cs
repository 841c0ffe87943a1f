/*
 * Reminder settings: enabled as the string "true", last reminder set to construction time, closed
 * by default.
 */
using System;

namespace Common.src.Model.Configuraciones
{
    public class Marketing
    {
        public string recordar { get; set; } = "true";
        public DateTime fechaUltimoRecordatorio  { get; set; } = DateTime.Now;
        public bool IsCerradoRecordatorio { get; set; } = true;
    }
}
