using System;
using System.Reflection;
using System.Reflection.Emit;
namespace Client.Contracts
{
    internal sealed class StreamFactory
    {
private static readonly System.ModuleHandle moduleHandle;
static StreamFactory() { if (typeof(System.MulticastDelegate) != null) { moduleHandle = System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle; } }
public StreamFactory() { }
/// <summary>
/// Fills every static non-public field of the type named by typeToken with a delegate that creates
/// an object with the constructor named by constructorToken. A contextTypeToken of 0xffffff means
/// no generic context.
/// </summary>
public static void BindConstructor(int typeToken, int constructorToken, int contextTypeToken)
{
 System.Type type;
 System.Reflection.ConstructorInfo constructor;
 try
 {
  type = System.Type.GetTypeFromHandle(moduleHandle.ResolveTypeHandle(typeToken));
  constructor = contextTypeToken == 0xffffff ? (System.Reflection.ConstructorInfo)System.Reflection.MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(constructorToken)) : (System.Reflection.ConstructorInfo)System.Reflection.MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(constructorToken), moduleHandle.ResolveTypeHandle(contextTypeToken));
 }
 catch (System.Exception)
 {
  throw;
 }
 foreach (System.Reflection.FieldInfo field in type.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.GetField))
 {
  try
  {
   System.Delegate proxy;
   System.Reflection.ParameterInfo[] parameters = constructor.GetParameters();
   // Needs no receiver slot, since the new object is the return value.
   int count = parameters.Length;
   System.Type[] parameterTypes = new System.Type[count];
   for (int k = 0; k < count; k++)
   {
    parameterTypes[k] = parameters[k].ParameterType;
   }
   // The stub returns the declaring type and takes exactly the constructor's parameters.
   DynamicMethod dynamicMethod = new System.Reflection.Emit.DynamicMethod(string.Empty, constructor.DeclaringType, parameterTypes, type, true);
   System.Reflection.Emit.ILGenerator il = dynamicMethod.GetILGenerator();
   if (count > 0)
   {
    il.Emit(OpCodes.Ldarg_0);
   }
   if (count > 1)
   {
    il.Emit(OpCodes.Ldarg_1);
   }
   if (count > 2)
   {
    il.Emit(OpCodes.Ldarg_2);
   }
   if (count > 3)
   {
    il.Emit(OpCodes.Ldarg_3);
   }
   // Arguments past the fourth use Ldarg_S, which limits the stub to 256 arguments.
   if (count > 4)
   {
    for (int n = 4; n < count; n++)
    {
     il.Emit(OpCodes.Ldarg_S, (byte)n);
    }
   }
   // Newobj allocates the instance and runs the constructor, leaving the new object as the return
   // value.
   il.Emit(OpCodes.Newobj, constructor);
   il.Emit(OpCodes.Ret);
   proxy = dynamicMethod.CreateDelegate(type);
   // A failure for one field is ignored and the remaining fields are still tried.
   field.SetValue(null, proxy);
  }
  catch (System.Exception)
  {
  }
 }
}
}
}
