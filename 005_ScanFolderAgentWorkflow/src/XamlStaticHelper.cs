// Stands in for the helper that XamlBuildTask generates beside a compiled XAML activity: the
// schema context that the generated InitializeComponent reads its XAML with.
using System;
using System.Xaml;

namespace XamlStaticHelperNamespace
{
    internal static class _XamlStaticHelper
    {
        private static readonly Lazy<XamlSchemaContext> SchemaContextField = new Lazy<XamlSchemaContext>(
            () => new XamlSchemaContext(AppDomain.CurrentDomain.GetAssemblies()));

        /// <summary>
        /// Gets the schema context over the loaded assemblies.
        /// </summary>
        internal static XamlSchemaContext SchemaContext
        {
            get { return SchemaContextField.Value; }
        }
    }
}
