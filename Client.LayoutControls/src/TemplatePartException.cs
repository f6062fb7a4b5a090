/*
 * Builds an exception message that names the missing template part or parts and the runtime type
 * name of the object that looked for them. The array form joins the names with " or "; for
 * example, parts A and B on a Foo give "…: A or B in Foo".
 */
namespace GarsaVik.Client.LayoutControls
{
    using System;

    [Serializable]
    public class TemplatePartException : Exception
    {
        private const string Message = "Can't find template part with name: ";

        private const string Message2 = " in ";

        private const string Message3 = " or ";

        /// <summary>
        /// source is dereferenced here, so a null source throws NullReferenceException instead of
        /// building this exception.
        /// </summary>
        public TemplatePartException(string templatePartName, object source)
            : base(Message + templatePartName + Message2 + source.GetType().Name)
        {            
        }

        public TemplatePartException(string[] templatePartNames, object source)
            : base(Message + string.Join(Message3, templatePartNames) + Message2 + source.GetType().Name)
        {
        }
    }
}
