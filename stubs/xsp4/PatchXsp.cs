// Writes a copy of Debian's xsp4.exe whose references to Mono.Security.Protocol.Tls types point at
// the stand-in library built from Mono.Security.Protocol.Tls.cs, so xsp4 starts on Mono 6.
// Usage: mono PatchXsp.exe SOURCE_XSP4_EXE STAND_IN_DLL TARGET_XSP4_EXE
using Mono.Cecil;

static class PatchXsp
{
    static void Main(string[] args)
    {
        var module = ModuleDefinition.ReadModule(args[0]);
        var standIn = AssemblyNameReference.Parse(AssemblyDefinition.ReadAssembly(args[1]).FullName);
        module.AssemblyReferences.Add(standIn);
        foreach (var type in module.GetTypeReferences())
            if (type.Namespace == "Mono.Security.Protocol.Tls")
                type.Scope = standIn;
        module.Write(args[2]);
    }
}
