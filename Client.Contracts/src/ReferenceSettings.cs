/*
 * Contract with a dictionary that maps string keys to pairs of strings, and a method that takes a
 * key and two strings.
 */
using System;
using System.Collections.Generic;

namespace Client.Contracts {
    public interface ReferenceSettings {
        Dictionary<string, Tuple<string, string>> FreeComponent {
            get;
        }
        void FreeDatabase(string key, string first, string second);
    }
}
