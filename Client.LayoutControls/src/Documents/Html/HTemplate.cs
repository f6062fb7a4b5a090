/*
 * Loads a template file's text once at construction, throwing FileNotFoundException with the path
 * when the file is absent, and pairs it with an initially empty token dictionary that callers
 * fill.
 */
using System.Collections.Generic;
using System.IO;

namespace GarsaVik.Client.LayoutControls.Documents.Html
{
    public class HTemplate
	{
	    Dictionary<string, string> tokens;

	    string template;

        public HTemplate(string templatePath)
		{
		    Tokens = new Dictionary<string, string>();

		    // The check runs before anything is read, so a missing file fails here and not on the
		    // later read.
		    if (!File.Exists(templatePath))
            {
                throw new FileNotFoundException("Невозможно найти файл шаблона", templatePath);
            }

            Template = File.ReadAllText(templatePath);
		}

	    public Dictionary<string, string> Tokens
	    {
	        get { return tokens; }
            private set { tokens = value; }
	    }

	    public string Template
	    {
	        get { return template; }
            private set { template = value; }
	    }
    }
}
