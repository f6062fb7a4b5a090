using System;
using System.Reflection;
using System.Reflection.Emit;
namespace Client.Contracts
{
    internal sealed class PaneContext
    {
private static readonly System.ModuleHandle moduleHandle;
static PaneContext() { if (typeof(System.MulticastDelegate) != null) { moduleHandle = System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle; } }
public PaneContext() { }
/// <summary>
/// Binds fields to a stub that runs the constructor on existing storage passed by reference, rather
/// than allocating a new object.
/// </summary>
public static void BindConstructorCall(int typeToken, int constructorToken, int contextTypeToken)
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
   // Slot 0 is the by-ref target, so a constructor with one parameter needs two slots.
   int count = parameters.Length + 1;
   System.Type[] parameterTypes = new System.Type[count];
   parameterTypes[0] = constructor.DeclaringType.MakeByRefType();
   for (int k = 1; k < count; k++)
   {
    parameterTypes[k] = parameters[k - 1].ParameterType;
   }
   // A null return type makes the stub void, because nothing is created.
   DynamicMethod dynamicMethod = new System.Reflection.Emit.DynamicMethod(string.Empty, null, parameterTypes, type, true);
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
   if (count > 4)
   {
    for (int n = 4; n < count; n++)
    {
     il.Emit(OpCodes.Ldarg_S, (byte)n);
    }
   }
   // Call, not Newobj, runs the constructor on the storage passed in slot 0.
   il.Emit(OpCodes.Call, constructor);
   il.Emit(OpCodes.Ret);
   proxy = dynamicMethod.CreateDelegate(type);
   // Per-field failures are swallowed, so one mismatched field does not block the others.
   field.SetValue(null, proxy);
  }
  catch (System.Exception)
  {
  }
 }
}
}
}
