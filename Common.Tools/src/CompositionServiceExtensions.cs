/*
 * Creates a part of type T and has the given composition service satisfy its imports once before
 * returning it. One overload uses the parameterless constructor. The other passes args to
 * Activator.CreateInstance, which picks the constructor that matches them.
 */
using System;
using System.ComponentModel.Composition;
using System.Runtime.Serialization.Json;
using System.ServiceModel;

namespace Common.Tools
{
    /// <summary>
    /// 组合服务的扩展。
    /// </summary>
    public static class CompositionServiceExtensions
    {
        /// <summary>
        /// 构造组合对象并组合。
        /// </summary>
        public static T FreeComponent<T>(this System.ComponentModel.Composition.ICompositionService compositionService) where T : class, new() {
            T result = new T();
            compositionService.SatisfyImportsOnce(result);
            return result;
        }

        /// <summary>
        /// 提供构造参数并组合。
        /// </summary>
        public static T FreeComponent<T>(this System.ComponentModel.Composition.ICompositionService compositionService, object[] args)
            where T : class, new() {
            // The new() constraint still applies even though args chooses the constructor; a null
            // args array selects the parameterless one.
            object part = Activator.CreateInstance(typeof(T), args);
            compositionService.SatisfyImportsOnce(part);
            return part as T;
        }
    }
}
