// Build-time program of the net48 build (the level editor under Mono); compiled with mcs and run with mono by Renrorio.csproj.
// MonoGame.Framework 3.8.3 is built for .NET 8, and Mono 6.8 does not load it as it is. This writes into the output folder:
// - each given dll, with the calls Mono's mscorlib lacks rewritten in the older form (String.GetPinnableReference, Enum.GetValues<T>);
// - a facade for every assembly they reference that Mono has not at all or only as a smaller facade (System.Runtime 8.0, System.Memory,
//   ...), of the same name and version, forwarding each type they use from it to the Mono assembly that defines that type.
// Usage: mono MonoGameForMono.exe <output folder> <Mono's framework folder> <dll>...
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Mono.Cecil;
using Mono.Cecil.Cil;

static class MonoGameForMono
{
    static void Main(string[] args)
    {
        string output = args[0];
        string framework = args[1];
        string[] inputs = args.Skip(2).ToArray();
        Directory.CreateDirectory(output);

        // Where Mono defines each public type (mscorlib first; its facades define none), and the public keys of Mono's assemblies
        // by their tokens, so that each facade carries the key its references expect.
        Dictionary<string, AssemblyNameReference> owners = new Dictionary<string, AssemblyNameReference>();
        Dictionary<string, byte[]> publicKeys = new Dictionary<string, byte[]>();
        foreach (string file in Directory.GetFiles(framework, "*.dll").OrderBy(file => Path.GetFileName(file) != "mscorlib.dll")
            .Concat(Directory.GetFiles(Path.Combine(framework, "Facades"), "*.dll")))
        {
            AssemblyDefinition assembly = AssemblyDefinition.ReadAssembly(file);
            if (assembly.Name.HasPublicKey)
                publicKeys[BitConverter.ToString(assembly.Name.PublicKeyToken)] = assembly.Name.PublicKey;
            foreach (TypeDefinition type in assembly.MainModule.Types.Where(type => type.IsPublic))
                if (!owners.ContainsKey(type.FullName))
                    owners.Add(type.FullName, assembly.Name);
        }

        DefaultAssemblyResolver resolver = new DefaultAssemblyResolver();
        resolver.AddSearchDirectory(framework);
        Dictionary<string, ModuleDefinition> facades = new Dictionary<string, ModuleDefinition>();
        HashSet<string> inputNames = new HashSet<string>(inputs.Select(Path.GetFileNameWithoutExtension));
        foreach (string input in inputs)
        {
            ModuleDefinition module = ModuleDefinition.ReadModule(input, new ReaderParameters { AssemblyResolver = resolver });
            foreach (TypeReference type in module.GetTypeReferences().Where(type => type.DeclaringType == null))
            {
                AssemblyNameReference reference = type.Scope as AssemblyNameReference;
                if (reference == null || inputNames.Contains(reference.Name) || File.Exists(Path.Combine(framework, reference.Name + ".dll")))
                    continue;
                ModuleDefinition facade;
                if (!facades.TryGetValue(reference.Name, out facade))
                {
                    byte[] publicKey;
                    publicKeys.TryGetValue(BitConverter.ToString(reference.PublicKeyToken), out publicKey);
                    AssemblyNameDefinition name = new AssemblyNameDefinition(reference.Name, reference.Version) { PublicKey = publicKey };
                    facade = AssemblyDefinition.CreateAssembly(name, reference.Name + ".dll", ModuleKind.Dll).MainModule;
                    facades.Add(reference.Name, facade);
                }
                AssemblyNameReference owner;
                if (owners.TryGetValue(type.FullName, out owner) && !facade.ExportedTypes.Any(exported => exported.FullName == type.FullName))
                {
                    AssemblyNameReference ownerReference = facade.AssemblyReferences.FirstOrDefault(known => known.FullName == owner.FullName);
                    if (ownerReference == null)
                        facade.AssemblyReferences.Add(ownerReference = owner);
                    facade.ExportedTypes.Add(new ExportedType(type.Namespace, type.Name, facade, ownerReference)
                    {
                        Attributes = TypeAttributes.Forwarder
                    });
                }
            }
            RewriteCalls(module);
            module.Write(Path.Combine(output, Path.GetFileName(input)));
        }
        foreach (ModuleDefinition facade in facades.Values)
            facade.Write(Path.Combine(output, facade.Name));
    }

    /// <summary>
    /// "fixed (char* p = text)" as compiled for .NET 6 and later pins String.GetPinnableReference(): the string is pinned instead,
    /// and RuntimeHelpers.OffsetToStringData added to its address. Enum.GetValues&lt;T&gt;() becomes (T[])Enum.GetValues(typeof(T)).
    /// </summary>
    static void RewriteCalls(ModuleDefinition module)
    {
        MethodReference offsetToStringData = module.ImportReference(typeof(System.Runtime.CompilerServices.RuntimeHelpers).GetProperty("OffsetToStringData").GetGetMethod());
        MethodReference getTypeFromHandle = module.ImportReference(typeof(Type).GetMethod("GetTypeFromHandle"));
        MethodReference getValues = module.ImportReference(typeof(Enum).GetMethod("GetValues", new[] { typeof(Type) }));
        foreach (MethodDefinition method in module.Types.SelectMany(AllTypes).SelectMany(type => type.Methods).Where(method => method.HasBody))
        {
            ILProcessor il = method.Body.GetILProcessor();
            foreach (Instruction call in method.Body.Instructions.Where(instruction => instruction.OpCode == OpCodes.Call).ToList())
            {
                MethodReference called = (MethodReference)call.Operand;
                if (called.Name == "GetPinnableReference" && called.DeclaringType.FullName == "System.String")
                {
                    // call GetPinnableReference; stloc pinned; ldloc pinned; conv.u
                    VariableDefinition pinned = (VariableDefinition)call.Next.Operand ?? method.Body.Variables[call.Next.OpCode.Code - Code.Stloc_0];
                    pinned.VariableType = new PinnedType(module.TypeSystem.String);
                    call.OpCode = OpCodes.Nop;
                    call.Operand = null;
                    Instruction address = call.Next.Next.Next;
                    il.InsertAfter(address, il.Create(OpCodes.Add));
                    il.InsertAfter(address, il.Create(OpCodes.Call, offsetToStringData));
                }
                else if (called.Name == "GetValues" && called.DeclaringType.FullName == "System.Enum" && called is GenericInstanceMethod)
                {
                    TypeReference enumType = ((GenericInstanceMethod)called).GenericArguments[0];
                    call.OpCode = OpCodes.Ldtoken;
                    call.Operand = enumType;
                    il.InsertAfter(call, il.Create(OpCodes.Castclass, new ArrayType(enumType)));
                    il.InsertAfter(call, il.Create(OpCodes.Call, getValues));
                    il.InsertAfter(call, il.Create(OpCodes.Call, getTypeFromHandle));
                }
            }
        }
    }

    static IEnumerable<TypeDefinition> AllTypes(TypeDefinition type)
    {
        return new[] { type }.Concat(type.NestedTypes.SelectMany(AllTypes));
    }
}
