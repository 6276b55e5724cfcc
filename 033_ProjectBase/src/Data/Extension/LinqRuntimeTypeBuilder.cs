/*
 * Builds and caches classes at run time whose public fields mirror a given list of properties, so
 * instances of a shape known only at run time can be created. Each distinct list of names and
 * types maps to one emitted type in a single in-memory module. The lock makes concurrent callers
 * with the same list receive the same type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;

namespace ProjectBase.Data.Extension
{
    /// <summary>
    /// Emits, once per set of properties, a class with a public field for each property (same
    /// name and type) and a public parameterless constructor.
    /// </summary>
    public static class LinqRuntimeTypeBuilder
    {
        private static readonly ModuleBuilder Module = AppDomain.CurrentDomain
            .DefineDynamicAssembly(new AssemblyName("LinqRuntimeTypes"), AssemblyBuilderAccess.Run)
            .DefineDynamicModule("LinqRuntimeTypes");

        private static readonly Dictionary<string, Type> BuiltTypes = new Dictionary<string, Type>();

        public static Type GetDynamicType(IEnumerable<PropertyInfo> fields)
        {
            var list = fields.ToList();
            // Example: properties Id (Int32) and Name (String) give the key
            // "Id:System.Int32;Name:System.String"; order matters, so the reversed list builds a
            // second type.
            string key = string.Join(";", list.Select(f => f.Name + ":" + f.PropertyType.FullName));
            lock (BuiltTypes)
            {
                Type type;
                if (!BuiltTypes.TryGetValue(key, out type))
                {
                    TypeBuilder builder = Module.DefineType("DynamicLinqType" + BuiltTypes.Count, TypeAttributes.Public | TypeAttributes.Class | TypeAttributes.Serializable);
                    foreach (var field in list)
                    {
                        builder.DefineField(field.Name, field.PropertyType, FieldAttributes.Public);
                    }
                    builder.DefineDefaultConstructor(MethodAttributes.Public);
                    type = builder.CreateType();
                    BuiltTypes.Add(key, type);
                }
                return type;
            }
        }
    }
}
