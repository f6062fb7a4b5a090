/*
 * Turns a perspective value of the form operation|List1,List2 into an operation name and an array
 * of list names, held in the nested ConnectonParser. Parse does all the validation and splitting,
 * while ConnectonParser only stores the two results behind private setters.
 */
using System;
using System.Windows;
using GarsaVik.Client.Infrastructure;
using GarsaVik.Client.Localization;

namespace Client.LayoutControls
{
    /// <summary>
    /// Parses perspective in form of 'operation|List1,List2,List3'
    /// </summary>
    internal static class PerspectiveQueryParser
    {
        public static ConnectonParser Parse(object val)
        {
            bool ss = val is string;
            // Null also fails the type test, so any value that is not a string, including null,
            // ends in ArgumentException.
            if (val == null || ss == false)
                throw new ArgumentException("The value must be a string.", "val");
            string fullQuery = ((string)val);
            string[] stringsArray = fullQuery.Split(new char[] { '|' });
            string[] ResultArray = stringsArray;
            // Exactly one '|' is required: "open|A,B" gives two parts, while "open" gives one and
            // "a|b|c" gives three, and both of those throw.
            if (ResultArray.Length != 2)
                throw new ArgumentException("The value must contain an operation and parameters.", "val");
            string op = ResultArray[0];
            // Nothing is trimmed and no empty entries are removed: "open|A, B," yields Params "A",
            // " B" and "", and "open|" yields a single empty string.
            string[] pr = ResultArray[1].Split(new char[] { ',' });
            return new ConnectonParser(op, pr);
        }

        #region Nested classes

        /// <summary>
        /// Helper class contaning tokenized query structure
        /// </summary>
        public sealed class ConnectonParser
        {
            #region Constructor

            public ConnectonParser(string op, string[] param)
            {
                Operation = op;
                Params = param;
            }
            #endregion

            #region Properties

            private string _Operation;
            public string Operation
            {
                get { return _Operation; }
                private set { _Operation = value; }
            }

            private string[] _Params;
            public string[] Params
            {
                get { return _Params; }
                private set { _Params = value; }
            }

            #endregion
        }
        #endregion
    }
}
