/*
 * Parses converter parameters of the form "operation|p1,p2" into an operation name and an array of
 * parameters, for IntConverter, SmartSizeConverter and SmartStringConverter.
 */
using System;

namespace GarsaVik.Client.LayoutControls.Tools
{
    static class StringOperationsHelper
    {
        public static StringOperationObj Deserialize(object obj)
        {
            if (obj == null || !(obj is string))
                throw new ArgumentException("Parameter must be string", "obj");

            var parts = ((string)obj).Split('|');

            // Exactly one '|' is required. ">|5" gives operation ">" and params ["5"], while ">5"
            // or "a|b|c" throws. Params are not trimmed, and an empty part after '|' yields one
            // empty string.
            if (parts.Length != 2)
                throw new ArgumentException("Invalid parameter format", "obj");

            return new StringOperationObj(parts[0], parts[1].Split(','));
        }

        public class StringOperationObj
        {
            public string Operation { get; private set; }
            public string[] Params { get; private set; }

            public StringOperationObj(string operation, string[] @params)
            {
                Operation = operation;
                Params = @params;
            }
        }
    }
}
