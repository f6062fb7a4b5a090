/*
 * Looks up localized strings in resources named "Resources" inside an assembly and caches one
 * ResourceManager per assembly. Keys are formed from a type's full name or the "assembly" prefix,
 * joined to the key with a dot. An instance binds a type once, so its methods only take the key.
 * The formatting overloads insert arguments into the found template and fall back to the raw
 * template when formatting fails. The class can also read raw embedded resources into a byte
 * array.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using System.Globalization;
using System.IO;

namespace GarsaVik.Setup.Core
{
    public class ResManager
    {
        private const string _resBase = "Resources";
        private const string _keyAssembly = "assembly";

        /// <summary>
        /// Supplies both the assembly searched and the key prefix for the instance methods.
        /// </summary>
        private Type _curType = null;

        /// <summary>
        /// Keyed by assembly full name and shared by every instance and thread, so each assembly's
        /// manager is created once per process.
        /// </summary>
        private static ConcurrentDictionary<string, ResourceManager> _managers = null;

        static ResManager()
        {
            _managers = new ConcurrentDictionary<string, ResourceManager>();
        }

        public ResManager(Type curType)
        {
            _curType = curType;
        }

        #region Static
        /// <summary>
        /// Извлечь локализованное значение.
        /// </summary>
        /// <param name="resAssembly">Исполняемый файл со сборками ресурсов.</param>
        /// <param name="key">Ключ ресурса.</param>
        /// <returns>Локализованное значение ресурса.</returns>
        public static string GetAsmString(Assembly resAssembly, string key)
        {
            // Assembly-level keys are stored as "assembly.<key>"; type-level keys as "<type full
            // name>.<key>", e.g. "GarsaVik.Setup.Core.FileHelper.ProcessError".
            return GetManager(resAssembly).GetString(_keyAssembly + '.' + key);
        }

        public static string GetAsmString(Assembly resAssembly, string key, params object[] args)
        {
            return GetFormatString(GetAsmString(resAssembly, key), args);
        }

        /// <summary>
        /// Looks up the string for the current UI culture, with the usual ResourceManager fallback
        /// to neutral resources.
        /// </summary>
        public static string GetString(Type resType, string key)
        {
            return GetManager(resType.Assembly).GetString(resType.FullName + '.' + key);
        }

        public static string GetString(Type resType, string key, params object[] args)
        {
            return GetFormatString(GetString(resType, key), args);
        }

        /// <summary>
        /// The culture comes from a Windows LCID, for example 1033 for en-US. An unknown id makes
        /// the CultureInfo constructor throw.
        /// </summary>
        public static string GetCultureString(Type resType, string key, int LCID)
        {
            return GetManager(resType.Assembly).GetString(resType.FullName + '.' + key, new CultureInfo(LCID));
        }

        public static string GetCultureString(Type resType, string key, int LCID, params object[] args)
        {
            return GetFormatString(GetCultureString(resType, key, LCID), args);
        }
        #endregion

        #region Functions
        public string GetAsmString(string key)
        {
            return GetAsmString(_curType.Assembly, key);
        }

        public string GetAsmString(string key, params object[] args)
        {
            return GetFormatString(GetAsmString(_curType.Assembly, key), args);
        }

        public string GetString(string key)
        {
            return GetString(_curType, key);
        }

        public string GetString(string key, params object[] args)
        {
            return GetFormatString(GetString(_curType, key), args);
        }

        public string GetCultureString(string key, int LCID)
        {
            return GetCultureString(_curType, key, LCID);
        }

        public string GetCultureString(string key, int LCID, params object[] args)
        {
            return GetFormatString(GetCultureString(_curType, key, LCID), args);
        }
        #endregion

        /// <summary>
        /// Загрузка ресурсоного потока в буффер.
        /// </summary>
        /// <param name="resKey">Ключ ресурса.</param>
        /// <returns>Буффер с ресурсом.</returns>
        public static byte[] LoadEmbeddedResource(string resKey)
        {
            // The resource is read from the assembly that called this method, not from this
            // library.
            return LoadEmbeddedResource(Assembly.GetCallingAssembly(), resKey);
        }

        public static byte[] LoadEmbeddedResource(Assembly resAssembly, string resKey)
        {
            Stream str = resAssembly.GetManifestResourceStream(resKey);
            // A missing resource raises an exception whose text is itself looked up under this
            // type, filled with the resource key and the assembly path.
            if (str == null)
                throw new Exception(GetString(typeof(ResManager), "EmbeddedResMissing", resKey, resAssembly.Location));
            // The buffer is sized to the whole stream length and filled with one Read call.
            byte[] bytes = new byte[str.Length];
            str.Read(bytes, 0, bytes.Length);

            return bytes;
        }

        #region Private Members
        /// <summary>
        /// Возвращение отфакторенного значения.
        /// </summary>
        /// <param name="val">Базовок значение.</param>
        /// <param name="args">Параметры факторинга.</param>
        /// <returns>Факторизенное значение.</returns>
        private static string GetFormatString(string val, params object[] args)
        {
            try
            {
                return string.Format(val, args);
            }
            catch (FormatException)
            {
                return val;
            }
        }

        /// <summary>
        /// Получить менеджер ресурсов.
        /// </summary>
        /// <param name="resourceAssembly">Сборка ресурсов, для которой нужно получить менеджер.</param>
        /// <returns>Менеджер ресурсов.</returns>
        /// <remarks>Менеджеры хранятся в кеше, поэтому при повторном запросе того же менеджера, новый не создается, а возвращается существующий.</remarks>
        private static ResourceManager GetManager(Assembly resourceAssembly)
        {
            ResourceManager manager;
            string assemblyFullName = resourceAssembly.FullName;

            // The first lookup takes no lock. The second check inside the lock stops two threads
            // that both missed from creating separate managers.
            if (!_managers.TryGetValue(assemblyFullName, out manager))
            {
                lock (_managers)
                {
                    if (!_managers.TryGetValue(assemblyFullName, out manager))
                    {
                        manager = new ResourceManager(_resBase, resourceAssembly);
                        // Key lookups ignore case, so "processerror" finds ProcessError.
                        manager.IgnoreCase = true;
                        _managers[assemblyFullName] = manager;
                    }
                }
            }

            return manager;
        }
        #endregion
    }
}
