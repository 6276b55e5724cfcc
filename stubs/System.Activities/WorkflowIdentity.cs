// Stands in for System.Activities (WF4.5) WorkflowIdentity, the identity (name, version) of a
// workflow definition, and for the XAML namespace of System.Activities, so that Mono's
// System.Xaml loads a workflow service's DefinitionIdentity.
using System.ComponentModel;
using System.Globalization;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/netfx/2009/xaml/activities", "System.Activities")]

namespace System.Activities
{
    /// <summary>
    /// Names and versions a workflow definition.
    /// </summary>
    public class WorkflowIdentity
    {
        public string Name { get; set; }

        [TypeConverter(typeof(VersionConverter))]
        public Version Version { get; set; }

        /// <summary>
        /// Reads a version written as text in XAML.
        /// </summary>
        private class VersionConverter : TypeConverter
        {
            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            {
                return sourceType == typeof(string);
            }

            public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
            {
                return Version.Parse((string)value);
            }
        }
    }
}
