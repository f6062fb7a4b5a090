/*
 * Same scheme as ConstructorProxyBuilder, but for constructors that run on an existing value. The
 * emitted method takes a reference to the declaring type as its first argument, followed by the
 * constructor's parameters. It invokes the constructor with call on that reference and returns
 * nothing, so the delegate initializes the referenced value in place. Token failures propagate;
 * failures for a single field are swallowed.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;

namespace Client.DataLayer
{
	internal sealed class StructConstructorProxyBuilder
	{
		static StructConstructorProxyBuilder()
		{
			if (typeof(MulticastDelegate) != null)
				moduleHandle = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
		}

		public StructConstructorProxyBuilder()
		{
		}

		/// <summary>
		/// Assigned once in the static constructor from the executing assembly's first module.
		/// </summary>
		private static readonly ModuleHandle moduleHandle;

		public static void CreateProxies(int delegateTypeToken, int constructorToken, int declaringTypeToken)
		{
			Type delegateType;
			ConstructorInfo constructor;
			try
			{

				delegateType = Type.GetTypeFromHandle(moduleHandle.ResolveTypeHandle(delegateTypeToken));
				// 0x0FFFFFF selects resolution without a declaring-type context, as in
				// ConstructorProxyBuilder.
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

					// Slot 0 holds the by-reference target, so constructor parameter i moves to
					// slot i + 1.
					var parameterTypes = new Type[parameterCount + 1];

					parameterTypes[0x00] = constructor.DeclaringType.MakeByRefType();

					int index;
					for (index = 0x01; index < parameterCount + 1; index++)
						parameterTypes[index] = parameters[index - 0x01].ParameterType;

					// A null return type makes the method void, because the constructor writes
					// through the reference instead of returning a value.
					var dynamicMethod = new DynamicMethod(string.Empty, null, parameterTypes, delegateType, true);

					var generator = dynamicMethod.GetILGenerator();
					// parameterCount + 1 is at least 1, so Ldarg_0 (the reference) is always
					// emitted. A 2-parameter constructor emits Ldarg_0, Ldarg_1 and Ldarg_2.
					if (parameterCount + 1 > 0x00)
					{
						generator.Emit(OpCodes.Ldarg_0);

					}
					if (parameterCount + 1 > 0x01)
					{
						generator.Emit(OpCodes.Ldarg_1);

					}
					if (parameterCount + 1 > 0x02)
					{
						generator.Emit(OpCodes.Ldarg_2);
					}

					if (parameterCount + 1 > 0x03)
					{
						generator.Emit(OpCodes.Ldarg_3);

					}

					if (parameterCount + 1 > 0x04)
					{
						for (var argument = 0x04; argument < parameterCount + 1; argument++)
							generator.Emit(OpCodes.Ldarg_S, (byte)argument);

					}
					// call instead of newobj runs the constructor on the address in argument 0,
					// with no new allocation.
					generator.Emit(OpCodes.Call, constructor);
					generator.Emit(OpCodes.Ret);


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
