/*
 * Trims and upper-cases the given text once, in the constructor; null input throws.
 */
using System;

namespace Negocio.src.Models
{
    public class RFC
    {
        public RFC(String rfc)
        {
            this.RFC_ = rfc.Trim().ToUpper();
        }

        public String RFC_ { get; set; }
    }
}
