/*
 * Base request payload holding the caller's language code and AccessParams, inherited by the
 * *Params classes.
 */
using Tortezo.Authentication;
using System;

namespace DrareTra.Web.Client
{
    public class GarsatraWSParams
    {
        public string LanguageCode { get; set; }

        public AccessParams AccessParams { get; set; }

        public bool IsFrench()
        {
            // Checks for null first; the compare ignores case, so "FR" counts but "fr-FR" does
            // not.
            return this.LanguageCode != null && this.LanguageCode.ToLower() == "fr";
        }
    }
}
