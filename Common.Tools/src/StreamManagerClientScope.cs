/*
 * Answers assembly-resolve requests from two sources. The static constructor passes
 * ResolveFromLoadedAssembly and ResolveFromResource as ResolveEventHandler delegates to
 * registration calls. It then caches resolvedAssembly, looked up by this assembly's short name.
 * Both handlers match the requested name against names derived from an assembly.
 */
using System;
using System.IO;
using System.Reflection;

namespace Common.Tools
{
  internal sealed class StreamManagerClientScope
  {
    /// <summary>
    ///   静态构造函数，注册程序集解析处理。
    /// </summary>
    static StreamManagerClientScope()
    {
      CommandServiceClientScope.FreeDatabase(OutlineManagerClientScope.FreeDatabase(), new ResolveEventHandler(ResolveFromLoadedAssembly));
      ////解决 其它程序集的依赖程序集的加载
      DockingPaneAttributeClientScope.FreeDatabase(OutlineManagerClientScope.FreeDatabase(), new ResolveEventHandler(ResolveFromResource));

      Assembly assembly = TextFileTableClientScope.FreeDatabase();
      string assemblyName = GetShortName(assembly);
      resolvedAssembly = OutlineClientScope.FreeDatabase(assemblyName);
    }

    /// <summary>
    /// Has no body. Calling it only makes the runtime run the static constructor the first time the
    /// type is touched.
    /// </summary>
    internal static void FreeDatabase()
    {
    }

    /// <summary>
    ///   表示自定义的加载函数。解决程序集依赖加载响应后，自定义加载程序集。
    /// </summary>
    /// <param name="sender"> 触发事件的对象。 </param>
    /// <param name="args"> 自定义加载函数事件数据。 </param>
    /// <returns> 如果所需程序集已加载，则为自定义程序集；否则为 null。 </returns>
    private static Assembly ResolveFromResource(object sender, ResolveEventArgs args)
    {
      Assembly assembly = TextFileTableClientScope.FreeDatabase();
      string assemblyName = GetShortName(assembly);

      // Only a request matching this assembly's short name is served, by reading a stream found
      // under that name and passing its bytes to a loading call. Any other request gets null.
      if (FunctionProviderClientScope.FreeDatabase(MemoryManagerClientScope.FreeDatabase(args), assemblyName))
      {
        Stream stream = StreamEditorClientScope.FreeDatabase(assembly, assemblyName);
        byte[] data = ReferenceConverterClientScope.SearchStream(97L, stream);

        return DockingPaneServiceClientScope.FreeDatabase(data);
      }
      else
      {
        return null;
      }
    }
    /// <summary>
    /// Cuts the assembly's name string at the first comma, if any, so "Lib, Culture=neutral"
    /// becomes "Lib". The result and '&amp;' then pass through one more call.
    /// </summary>
    private static string GetShortName(Assembly assembly)
    {
      string pName = DiskLoaderClientScope.FreeDatabase(assembly);
      int commaIndex = ResourceDesignerClientScope.FreeDatabase(pName, ',');
      if (commaIndex >= 0)
      {
        pName = AssemblyFactoryClientScope.FreeDatabase(pName, 0, commaIndex);
      }
      return FormSiteClientScope.FreeDatabase(pName, '&');
    }

    private static Assembly ResolveFromLoadedAssembly(object sender, ResolveEventArgs args)
    {
      // A cached assembly is returned only if one of its names matches the request. Otherwise this
      // returns null.
      if (resolvedAssembly != null)
      {
        string[] names = StubTokenClientScope.FreeDatabase(resolvedAssembly);
        for (int i = 0; i < DatabaseLayoutClientScope.FreeComponent(names); i++)
        {
          string str = names[i];
          if (FormSettingsClientScope.FreeDatabase(str, MemoryManagerClientScope.FreeDatabase(args)))
          {
            return resolvedAssembly;
          }
        }

        return null;
      }
      return resolvedAssembly;
    }

    private static readonly Assembly resolvedAssembly;
  }
}
