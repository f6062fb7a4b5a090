using System;
using System.Reflection;
using System.Reflection.Emit;
namespace Client.Contracts
{
    internal sealed class DockingPaneTree
    {
/// <summary>
/// Module whose metadata tokens every bind call resolves against; set once in the static
/// constructor.
/// </summary>
private static readonly System.ModuleHandle moduleHandle;
static DockingPaneTree() { if (typeof(System.MulticastDelegate) != null) { moduleHandle = System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle; } }
public DockingPaneTree() { }
/// <summary>
/// Fills every static non-public field of the type named by typeToken with a delegate to the method
/// named by methodToken. A contextTypeToken of 0xffffff means the method is resolved with no
/// generic context.
/// </summary>
public static void BindMethod(int typeToken, int methodToken, int contextTypeToken)
{
 System.Type type;
 System.Reflection.MethodInfo method;
 // Resolution failures propagate, so a bad token stops the call before any field is touched.
 try
 {
  type = System.Type.GetTypeFromHandle(moduleHandle.ResolveTypeHandle(typeToken));
  method = contextTypeToken == 0xffffff ? (System.Reflection.MethodInfo)System.Reflection.MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(methodToken)) : (System.Reflection.MethodInfo)System.Reflection.MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(methodToken), moduleHandle.ResolveTypeHandle(contextTypeToken));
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
   if (method.IsStatic)
   {
    // Static methods bind directly; the field's delegate type must match the method signature.
    proxy = Delegate.CreateDelegate(field.FieldType, method);
   }
   else
   {
    System.Reflection.ParameterInfo[] parameters = method.GetParameters();
    // Instance methods get an extra leading parameter for the receiver, so a method with two
    // parameters needs three slots.
    int count = parameters.Length + 1;
    System.Type[] parameterTypes = new System.Type[count];
    if (method.DeclaringType.IsValueType)
    {
     // Value-type receivers are passed by reference so the call acts on the caller's copy.
     parameterTypes[0] = method.DeclaringType.MakeByRefType();
    }
    else
    {
     parameterTypes[0] = typeof (object);
    }
    for (int k = 1; k < count; k++)
    {
     parameterTypes[k] = parameters[k - 1].ParameterType;
    }
    // Owned by the target type with visibility checks skipped, so the stub can reach non-public
    // members.
    System.Reflection.Emit.DynamicMethod dynamicMethod = new System.Reflection.Emit.DynamicMethod(string.Empty, method.ReturnType, parameterTypes, type, true);
    System.Reflection.Emit.ILGenerator il = dynamicMethod.GetILGenerator();
    il.Emit(OpCodes.Ldarg_0);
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
    // Arguments past the fourth use Ldarg_S, whose byte operand limits the stub to 256 arguments.
    if (count > 4)
    {
     for (int n = 4; n < count; n++)
     {
      il.Emit(OpCodes.Ldarg_S, (byte)n);
     }
    }
    il.Emit(field.IsFamilyOrAssembly ? OpCodes.Callvirt : OpCodes.Call, method);
    il.Emit(OpCodes.Ret);
    // The delegate is built from the resolved type, not the field type.
    proxy = dynamicMethod.CreateDelegate(type);
   }
   // Any failure for one field is swallowed and the loop moves on to the next field.
   field.SetValue(null, proxy);
  }
  catch (System.Exception)
  {
  }
 }
}
}
}
