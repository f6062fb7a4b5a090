using System;
namespace Client.Contracts
{
    public static class MefHostExtensions
    {
/// <summary>
/// Creates the instance, hands it to the container, then returns it to the caller.
/// </summary>
public static T FreeComponent<T>(this IMefHost container) where T : class, new()
{
 T instance = new T();
 container.ShowResource(instance);
 return instance;
}
/// <summary>
/// For types without a default constructor; the factory result is registered as it is returned.
/// </summary>
public static T FreeComponent<T>(this IMefHost container, Func<T> factory) where
T : class
{
 T instance = factory();
 container.ShowResource(instance);
 return instance;
}
public static T Component<T>(this IMefHost container) where T : class, new() { return container.FreeComponent<T>(); }
public static T Component<T>(this IMefHost container, Func<T> factory) where T : class { return container.FreeComponent(factory); }
public static T ExtractComponent<T>(this IMefHost container) where T : class, new() { return container.FreeComponent<T>(); }
public static T AddLast<T>(this IMefHost container, Func<T> factory) where T : class { return container.FreeComponent(factory); }
}
}
