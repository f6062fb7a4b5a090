/*
 * Maps each ToolType enum member to the ToolDescriptionAttribute placed on it, read once by
 * reflection in the static constructor into a dictionary. Lookups then run from a member to its
 * description, or back from a type name string or a model type to the member.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GarsaVik.Model.Programming.Chart;

namespace GarsaVik.Model.Client.Chart
{
    public static class ToolTypeExtensions
    {
        private static readonly Dictionary<ToolType, IToolDescription> _cache;

        static ToolTypeExtensions()
        {
            _cache = new Dictionary<ToolType, IToolDescription>();
            var type = typeof (ToolType);
            foreach (var toolType in Enum.GetValues(type).Cast<ToolType>())
            {
                // Reads the attribute from the enum member's field, looked up by the member's
                // name.
                var instance = type.GetMember(toolType.ToString())[0].GetCustomAttribute<ToolDescriptionAttribute>();
                _cache.Add(toolType, instance);
            }
        }

        public static IToolDescription GetDescription(this ToolType toolType)
        {
            // Throws KeyNotFoundException for a value that was not among the enum's defined
            // members.
            return _cache[toolType];
        }

        public static ToolType GetFromStringType(string typeName)
        {
            // Single throws unless exactly one description has this TypeName.
            return
                _cache.Single(kvp => kvp.Value.TypeName == typeName)
                    .Key;
        }

        public static ToolType GetFromModelType<T>() where T: Tool
        {
            var type = typeof(T);
            // Matches on the exact model type, so a subclass of a registered Tool type finds no
            // entry and Single throws.
            return
                _cache.Single(kvp => kvp.Value.ModelType == type)
                    .Key;
        }
    }
}
