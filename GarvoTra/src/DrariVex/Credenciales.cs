/*
 * Login pair; the user name is sent as the rfc form field.
 */
using System;

namespace DrariVex
{
    public class Credenciales
    {
        public String UserName { get; set; }
        public String Password { get; set; }

    }
}
