/*
 * Descriptor of protos/dorronor/bundle/credential/credential_enums.proto, which credential.proto
 * imports. Its enums are the C# types checked in beside this file, so the descriptor is built from
 * them instead of generated twice.
 */
using System.Reflection;
using Google.Protobuf;
using Google.Protobuf.Reflection;

namespace Dorronor.Bundle.Credential;

public static class CredentialEnumsReflection
{
    private static readonly Type[] EnumTypes =
        [typeof(WorkstationSessionState), typeof(WorkstationUpdateState), typeof(WorkstationWorkMode)];

    public static FileDescriptor Descriptor { get; } = BuildDescriptor();

    private static FileDescriptor BuildDescriptor()
    {
        var file = new FileDescriptorProto
        {
            Name = "dorronor/bundle/credential/credential_enums.proto",
            Package = "dorronor.bundle.credential",
            Syntax = "proto3",
            Options = new Google.Protobuf.Reflection.FileOptions { CsharpNamespace = "Dorronor.Bundle.Credential" },
        };
        foreach (var type in EnumTypes)
        {
            var enumProto = new EnumDescriptorProto { Name = type.Name };
            foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                enumProto.Value.Add(new EnumValueDescriptorProto
                {
                    Name = field.GetCustomAttribute<OriginalNameAttribute>()!.Name,
                    Number = (int)field.GetValue(null)!,
                });
            }

            file.EnumType.Add(enumProto);
        }

        return FileDescriptor.FromGeneratedCode(file.ToByteArray(), [], new GeneratedClrTypeInfo(EnumTypes, null, null));
    }
}
