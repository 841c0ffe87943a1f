/*
 * Configuration file formats: CSV, YAML, JSON or XML.
 */
using System;

namespace Common.src.Enum
{
    public enum TipoConfiguration
    {
        CSV,
        YAML,
        JSON,
        XML
    }
}
