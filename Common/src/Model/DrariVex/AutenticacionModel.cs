/*
 * One authentication record; FechaAutenticacion is nullable but defaults to the local time the
 * object is created.
 */
using System;

namespace Common.src.Model.DrariVex
{
    public class AutenticacionModel
    {
        public int IdAutenticacion { get; set; }
        public string RFC { get; set; }
        public string Password { get; set; }
        public string Token { get; set; }
        public DateTime? FechaAutenticacion { get; set; } = DateTime.Now;
    }
}
