/*
 * Finds a property by name on a type through reflection and returns its value as text. It returns
 * null when no such property exists or the text is empty. The generic form does this for T and
 * caches the results under a lock.
 */
using System;
using System.Collections.Generic;

namespace GarsaVik.Model.Programming
{
    public class ParametersLocalizer
    {
        public static string GetLocalizedValue(string name, Type type)
        {
            var tmp = type.GetProperty(name);
            if (tmp != null)
            {
                // A null target is passed, so the property must be static, and its value must be
                // non-null before ToString is called.
                string res = tmp.GetValue(null, null).ToString();
                if (!string.IsNullOrEmpty(res))
                    return res;
            }
            return null;
        }
    }
    public class ParametersLocalizer<T> where T : class
    {
        private readonly object _syncObj = new object();
        private Type _type;
        public ParametersLocalizer()
        {
            _type = typeof(T);
        }

        /// <summary>
        /// Only non-empty results are stored, so a miss repeats the reflection lookup on every
        /// call.
        /// </summary>
        private Dictionary<string, string> _cache = new Dictionary<string, string>();
        public string GetLocalizedValue(string name)
        {
            // The cache check and the Add run together, so two callers cannot add the same name
            // twice.
            lock (_syncObj)
            {
                if (_cache.ContainsKey(name))
                {
                    return _cache[name];
                }
                var tmp = _type.GetProperty(name);
                if (tmp != null)
                {
                    string res = tmp.GetValue(null, null).ToString();
                    if (!string.IsNullOrEmpty(res))
                    {
                        _cache.Add(name, res);
                        return res;
                    }
                }
                return null;
            }
        }
    }
}
