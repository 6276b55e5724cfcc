using System;
using System.Reflection;

namespace Advise.Jobs.Internal
{
    /// <summary>
    /// Raised when two elements to merge are of different types; the merge of these two elements
    /// goes on only if a handler sets Continue.
    /// </summary>
    public class DifferentTypesDetectedArgs : EventArgs
    {
        public DifferentTypesDetectedArgs(Type sourceType, Type destinationType)
        {
            SourceType = sourceType;
            DestinationType = destinationType;
        }

        /// <summary>
        /// Type of the element the values are taken from.
        /// </summary>
        public Type SourceType { get; private set; }

        /// <summary>
        /// Type of the element being completed.
        /// </summary>
        public Type DestinationType { get; private set; }

        public bool Continue { get; set; }
    }

    /// <summary>
    /// Completes a job, a source or a profile with the values of another one: a member the
    /// destination leaves empty (null, an empty array, or a value whose Specified flag is off) takes
    /// the source's value; members set on both are merged member by member, arrays item by item.
    /// Members are matched by name, so a job can be merged with its profile.
    /// </summary>
    public class JobMerger
    {
        public event EventHandler<DifferentTypesDetectedArgs> DifferentTypesDetected;

        public void Merge(Job job, JobProfile profile)
        {
            MergeMembers(job, profile);
        }

        public void Merge(object destination, object source)
        {
            if (destination == null || source == null)
            {
                return;
            }
            if (destination.GetType() != source.GetType())
            {
                var args = new DifferentTypesDetectedArgs(source.GetType(), destination.GetType());
                if (DifferentTypesDetected != null)
                {
                    DifferentTypesDetected(this, args);
                }
                if (!args.Continue)
                {
                    return;
                }
            }
            MergeMembers(destination, source);
        }

        private void MergeMembers(object destination, object source)
        {
            if (destination == null || source == null)
            {
                return;
            }
            foreach (FieldInfo field in destination.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                FieldInfo sourceField = source.GetType().GetField(field.Name, BindingFlags.Public | BindingFlags.Instance);
                if (sourceField == null || !field.FieldType.IsAssignableFrom(sourceField.FieldType) || field.Name.EndsWith("Specified"))
                {
                    continue;
                }
                object value = field.GetValue(destination);
                object sourceValue = sourceField.GetValue(source);
                if (field.FieldType.IsValueType)
                {
                    MergeSpecifiedValue(destination, source, field, sourceValue);
                }
                else if (sourceValue == null)
                {
                    continue;
                }
                else if (value == null || (value is Array && ((Array)value).Length == 0))
                {
                    field.SetValue(destination, sourceValue);
                }
                else if (value is Array)
                {
                    Array items = (Array)value, sourceItems = (Array)sourceValue;
                    for (int i = 0; i < items.Length && i < sourceItems.Length; i++)
                    {
                        Merge(items.GetValue(i), sourceItems.GetValue(i));
                    }
                }
                else if (!(value is string))
                {
                    Merge(value, sourceValue);
                }
            }
        }

        /// <summary>
        /// A value type counts as given only through its Specified flag, so it is taken from the
        /// source when the destination's flag is off and the source's is on.
        /// </summary>
        private static void MergeSpecifiedValue(object destination, object source, FieldInfo field, object sourceValue)
        {
            FieldInfo specified = destination.GetType().GetField(field.Name + "Specified");
            FieldInfo sourceSpecified = source.GetType().GetField(field.Name + "Specified");
            if (specified != null && sourceSpecified != null
                && !(bool)specified.GetValue(destination) && (bool)sourceSpecified.GetValue(source))
            {
                field.SetValue(destination, sourceValue);
                specified.SetValue(destination, true);
            }
        }
    }
}
