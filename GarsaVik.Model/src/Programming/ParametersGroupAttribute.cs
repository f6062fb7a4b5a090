using System;

namespace GarsaVik.Model.Programming
{
    /// <summary>
    /// Declares a parameter group on a program class; parameters join it through GroupId.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class ParametersGroupAttribute : Attribute
    {
        public string GroupId { get; set; }
        public string ParentId { get; set; }
        public string Title { get; set; }
        public int Order { get; set; }
        public string NameOfOptionalParameter { get; set; }
        public string OptimizationGroupName { get; set; }
        public bool AtLeastOneIsChecked { get; set; }
    }
}
