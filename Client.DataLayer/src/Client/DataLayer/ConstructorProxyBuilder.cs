/*
 * Fills static delegate fields at run time with dynamic methods that construct objects.
 * CreateProxies resolves a delegate type and a constructor from metadata tokens in this assembly's
 * first module. For each non-public static field of that delegate type, it emits a method that
 * pushes every argument, runs newobj on the constructor and returns the new object, then stores
 * the resulting delegate in the field. Token resolution failures propagate to the caller; a
 * failure for one field is swallowed and leaves that field as it was.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;

namespace Client.DataLayer
{
	internal sealed class ConstructorProxyBuilder
	{
		static ConstructorProxyBuilder()
		{
			if (typeof(MulticastDelegate) != null)
				moduleHandle = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
		}

		public ConstructorProxyBuilder()
		{
		}

		/// <summary>
		/// Set once in the static constructor; every token below is resolved against this module.
		/// </summary>
		private static readonly ModuleHandle moduleHandle;

		public static void CreateProxies(int delegateTypeToken, int constructorToken, int declaringTypeToken)
		{
			Type delegateType;
			ConstructorInfo constructor;
			try
			{
				delegateType = Type.GetTypeFromHandle(moduleHandle.ResolveTypeHandle(delegateTypeToken));
				
				// With 0x0FFFFFF the constructor is resolved without a declaring-type context; any
				// other value supplies that type handle as context.
				if (declaringTypeToken == 0x0FFFFFF)
				{

					var method = MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(constructorToken));
					constructor = (ConstructorInfo)method;

				}
				else
				{
					var method = MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(constructorToken), moduleHandle.ResolveTypeHandle(declaringTypeToken));
					constructor = (ConstructorInfo)method;
				}
			}

			catch (Exception)
			{
				throw;
			}

			var fields = delegateType.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField);
			foreach (var field in fields)
			{
				try
				{
					var parameters = constructor.GetParameters();
					var parameterCount = parameters.Length;
					var parameterTypes = new Type[parameterCount];
					int index;
					for (index = 0; index < parameterCount; index++)
						parameterTypes[index] = parameters[index].ParameterType;

					// Owned by delegateType, with visibility checks skipped so non-public
					// constructors can be called. The method returns the declaring type and takes
					// exactly the constructor's parameter types.
					var dynamicMethod = new DynamicMethod(string.Empty, constructor.DeclaringType, parameterTypes, delegateType, true);

					var generator = dynamicMethod.GetILGenerator();
					// Arguments 0 to 3 use the short opcodes and later ones use Ldarg_S. A
					// 6-parameter constructor emits Ldarg_0, Ldarg_1, Ldarg_2, Ldarg_3, Ldarg_S 4
					// and Ldarg_S 5.
					if (parameterCount > 0x00)
					{
						generator.Emit(OpCodes.Ldarg_0);

					}
					if (parameterCount > 0x01)
					{
						generator.Emit(OpCodes.Ldarg_1);

					}
					if (parameterCount > 0x02)
					{
						generator.Emit(OpCodes.Ldarg_2);
					}

					if (parameterCount > 0x03)
					{
						generator.Emit(OpCodes.Ldarg_3);

					}

					if (parameterCount > 0x04)
					{
						for (var argument = 0x04; argument < parameterCount; argument++)
							generator.Emit(OpCodes.Ldarg_S, (byte)argument);

					}
					generator.Emit(OpCodes.Newobj, constructor);
					generator.Emit(OpCodes.Ret);


					// Throws if the emitted signature does not match the delegate type; the catch
					// below then skips this field.
					var @delegate = dynamicMethod.CreateDelegate(delegateType);
					field.SetValue(null, @delegate);
				}
				catch (Exception)
				{
				}
			}
		}

	}
}
