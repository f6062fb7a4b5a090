using System;

namespace GarsaVik.Model.Client.Chart
{
    /// <summary>
    /// What a <see cref="GarsaVik.Model.Programming.Chart.ToolType"/> stands for: its script class,
    /// its chart type name and its number of points.
    /// </summary>
    public interface IToolDescription
    {
        string TypeName { get; }

        int Points { get; }

        Type ModelType { get; }
    }
}
