namespace Unity.Cloud.UserReporting.Plugin.SimpleJson
{
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using System.Dynamic;

    [GeneratedCode("simple-json", "1.0.0")]
    [SuppressMessage("Microsoft.Design", "CA1017:MarkAssembliesWithComVisible")]
    public interface IJsonSerializerStrategy
    {
        bool TrySerializeNonPrimitiveObject(object input, out object output);
        object DeserializeObject(object value, Type type);
    }
}
