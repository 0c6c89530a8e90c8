/*
 * Exception carrying an ExceptionCode; the constructor sets only Code, leaving the base message at
 * its default.
 */
using System;

namespace DrareTra.Web.Client
{
    public class GarsatraException : Exception
    {   
        public ExceptionCode Code { get; set; }
        public GarsatraException(ExceptionCode code)
        {
            Code = code;
        }
    }
}
