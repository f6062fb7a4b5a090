using System.Collections.Generic;
using System.IO;
using System.Linq;
using Mono.Cecil;
using Mono.Cecil.Cil;
using Xunit;

namespace Tests.ClientLoader
{
    /// <summary>
    /// The MEF host's composition, read from the built assemblies: the objects that the host's
    /// constructor stores into its root list (read from its IL), the parts of its catalog (the types
    /// whose handles it takes) and the objects that the loader later hands to ShowResource. Every
    /// import of them that is not ImportMany must have exactly one export among them, as
    /// ComposeParts rejects the composition on none (unless AllowDefault) and on several.
    /// </summary>
    public class CompositionTests
    {
        private const string Host = "Client.Loader.TerminalMefHost";

        [Fact]
        public void EveryImportOfTheComposedPartsHasOneExport()
        {
            var file = typeof(Client.View.DialogMessageJournal).Assembly.Location;
            var folder = Path.GetDirectoryName(file);
            var resolver = new DefaultAssemblyResolver();
            resolver.AddSearchDirectory(folder);
            var loader = AssemblyDefinition.ReadAssembly(file, new ReaderParameters { AssemblyResolver = resolver }).MainModule;
            var ctor = loader.GetType(Host).Methods.Single(m => m.IsConstructor && !m.IsStatic);

            var parts = new List<TypeReference>();
            var catalog = ctor.Body.Instructions.Where(i => i.OpCode == OpCodes.Ldtoken).Select(i => ((TypeReference)i.Operand).Resolve()).ToList();
            var root = ctor.Body.Instructions.First(i => i.OpCode == OpCodes.Newarr && ((TypeReference)i.Operand).FullName == "System.Object");
            for (var i = root; i != null; i = i.Next)
                if (i.OpCode == OpCodes.Stelem_Ref)
                    parts.Add(ValueType(ctor, i.Previous));
            Assert.Equal(System.Convert.ToInt32(root.Previous.Operand), parts.Count);
            foreach (var method in loader.Types.SelectMany(t => t.Methods).Where(m => m.HasBody))
                foreach (var call in method.Body.Instructions.Where(i => i.Operand is MethodReference r && r.Name == "ShowResource" && r.DeclaringType.FullName == Host))
                    parts.Add(ValueType(method, call.Previous));

            var own = Directory.GetFiles(folder, "*.dll").Concat(new[] { file })
                .Where(f => new[] { "Client.", "Common.", "GarsaVik.", "Model.", "Proxy.", "Reports." }.Any(Path.GetFileName(f).StartsWith))
                .SelectMany(f => AssemblyDefinition.ReadAssembly(f, new ReaderParameters { AssemblyResolver = resolver }).MainModule.GetTypes()).ToList();
            var composed = parts.Select(p => p.Resolve()).SelectMany(t => t.IsInterface || t.IsAbstract ? own.Where(o => !o.IsAbstract && Derives(o, t)) : new[] { t })
                .Concat(catalog).GroupBy(Key).Select(g => g.First()).ToList();

            var exports = composed.SelectMany(Exports).ToList();
            var faults = new List<string>();
            foreach (var part in composed)
                foreach (var import in Imports(part))
                {
                    var count = exports.Count(e => e == import.Item1);
                    if (count > 1 || count == 0 && !import.Item3)
                        faults.Add(string.Format("{0}: {1} exports of {2} for {3}", part.FullName, count, import.Item1, import.Item2));
                }
            Assert.True(faults.Count == 0, string.Join("\n", faults));
        }

        /// <summary>The type of the value that the instruction leaves on the stack, for the forms the host uses.</summary>
        private static TypeReference ValueType(MethodDefinition method, Instruction value)
        {
            var code = value.OpCode.Code;
            if (code == Code.Newobj || code == Code.Call || code == Code.Callvirt)
                return code == Code.Newobj ? ((MethodReference)value.Operand).DeclaringType : ((MethodReference)value.Operand).ReturnType;
            if (code == Code.Ldsfld || code == Code.Ldfld)
                return ((FieldReference)value.Operand).FieldType;
            if (code >= Code.Ldloc_0 && code <= Code.Ldloc_3)
                return method.Body.Variables[code - Code.Ldloc_0].VariableType;
            if (code == Code.Ldloc_S || code == Code.Ldloc)
                return ((VariableDefinition)value.Operand).VariableType;
            if (code == Code.Ldarg_0)
                return method.DeclaringType;
            if (code >= Code.Ldarg_1 && code <= Code.Ldarg_3)
                return method.Parameters[code - Code.Ldarg_1].ParameterType;
            if (code == Code.Ldarg_S || code == Code.Ldarg)
                return ((ParameterDefinition)value.Operand).ParameterType;
            throw new Xunit.Sdk.XunitException("Root list value not read: " + value);
        }

        /// <summary>Null for a type outside the assemblies at hand (WPF's under Mono).</summary>
        private static TypeDefinition Resolve(TypeReference type)
        {
            try
            {
                return type?.Resolve();
            }
            catch (AssemblyResolutionException)
            {
                return null;
            }
        }

        private static string Key(TypeDefinition type)
        {
            return type.Module.Assembly.Name.Name + "!" + type.FullName;
        }

        private static bool Derives(TypeDefinition type, TypeDefinition of)
        {
            for (var t = type; t != null && of != null; t = Resolve(t.BaseType))
                if (Key(t) == Key(of) || t.Interfaces.Any(i => Derives(Resolve(i.InterfaceType), of)))
                    return true;
            return false;
        }

        private static string Contract(CustomAttribute attribute, TypeReference member)
        {
            var argument = attribute.ConstructorArguments.Select(a => a.Value).FirstOrDefault();
            return argument is string name ? name : Name(argument as TypeReference ?? member);
        }

        private static string Name(TypeReference type)
        {
            if (type is GenericInstanceType generic)
                return generic.ElementType.FullName == "System.Lazy`1" ? Name(generic.GenericArguments[0])
                    : generic.ElementType.FullName.Split('`')[0] + "(" + string.Join(",", generic.GenericArguments.Select(Name)) + ")";
            return type.FullName.Replace('/', '+');
        }

        private static IEnumerable<CustomAttribute> Attributes(ICustomAttributeProvider member, string name)
        {
            return member.CustomAttributes.Where(a => a.AttributeType.FullName == "System.ComponentModel.Composition." + name);
        }

        /// <summary>MEF's exports of a part: the type's own and its declared members' (an abstract type only its static ones), and InheritedExport of its bases.</summary>
        private static IEnumerable<string> Exports(TypeDefinition type)
        {
            var own = type.IsAbstract ? Enumerable.Empty<string>() : Attributes(type, "ExportAttribute").Select(a => Contract(a, type));
            var members = type.Properties.Where(p => (p.GetMethod ?? p.SetMethod).IsStatic || !type.IsAbstract).SelectMany(p => Attributes(p, "ExportAttribute").Select(a => Contract(a, p.PropertyType)))
                .Concat(type.Fields.Where(f => f.IsStatic || !type.IsAbstract).SelectMany(f => Attributes(f, "ExportAttribute").Select(a => Contract(a, f.FieldType))));
            var inherited = new List<string>();
            for (var t = type; t != null; t = Resolve(t.BaseType))
                foreach (var b in new[] { t }.Concat(t.Interfaces.Select(i => Resolve(i.InterfaceType)).Where(i => i != null)))
                    inherited.AddRange(Attributes(b, "InheritedExportAttribute").Select(a => Contract(a, b)));
            return own.Concat(members).Concat(inherited.Distinct());
        }

        /// <summary>MEF's imports of a part (those of its base types too): contract, member, whether none is allowed.</summary>
        private static IEnumerable<System.Tuple<string, string, bool>> Imports(TypeDefinition type)
        {
            for (var t = type; t != null && t.FullName != "System.Object" && !type.IsAbstract; t = Resolve(t.BaseType))
                foreach (var member in t.Properties.Select(p => System.Tuple.Create((IMemberDefinition)p, p.PropertyType)).Concat(t.Fields.Select(f => System.Tuple.Create((IMemberDefinition)f, f.FieldType))))
                    foreach (var import in Attributes(member.Item1, "ImportAttribute"))
                        yield return System.Tuple.Create(Contract(import, member.Item2), t.Name + "." + member.Item1.Name,
                            import.Properties.Any(p => p.Name == "AllowDefault" && (bool)p.Argument.Value));
        }
    }
}
