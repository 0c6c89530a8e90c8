/*
 * Turns an HTML fragment into a full document. Unless the content already contains an "<html>"
 * tag, it is placed in a template whose style applies the HTTP font and removes body padding and
 * margins.
 */
using System;
using System.Linq;

namespace Tortezo.Mobile
{
	/// <summary>
	/// Enrobe le contenu html. Ajoute le tag html
	/// </summary>
    public class HtmlWrapper : IHtmlWrapper
    {
        public string Wrap(string content)
        {
            // The test is an exact, case-sensitive match, so "<HTML>" or "<html lang=…>" does not
            // count as already wrapped.
            if (!content.Contains("<html>"))
            {
                
                Services.Logger.Debug("WRAP HTML " + content);
                string html = @"
<html>
    <head>
        <style>
            body, html, p, div, span 
            {
                font-family: '[font_family]' !important;
                padding: 0;
                margin: 0;
            }
            p 
            {
                display: block;
                margin-top: 1em;
                margin-bottom: 1em;
                margin-left: 0;
                margin-right: 0;
            }
        </style>
    </head>
    <body>
        [content]
    </body>
</html>";


                var font = Services.FontsService.GetHttpFont(false, false);

                if (font == null)
                {
                    // With no HTTP font configured, which TortezoFontsService always gives,
                    // Helvetica is used.
                    font = "Helvetica";
                }

                // The font is replaced first and the content second, so a literal "[font_family]"
                // inside the content is left as it is.
                content = html.Replace("[font_family]", font).Replace("[content]", content);
            }

            return content;
        }
    }
}
