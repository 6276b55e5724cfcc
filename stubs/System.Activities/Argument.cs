// Stands in for System.Activities (WF4) arguments: Argument, InArgument<T>, OutArgument<T> and
// RequiredArgumentAttribute.
namespace System.Activities
{
    /// <summary>
    /// An activity argument; its value lives in a <see cref="Location"/> while the activity runs.
    /// </summary>
    public abstract class Argument
    {
        internal Argument()
        {
        }

        internal string Name { get; set; }

        internal bool IsRequired { get; set; }

        internal abstract bool IsInput { get; }

        internal abstract Type ArgumentType { get; }

        internal Location CreateLocation()
        {
            return (Location)Activator.CreateInstance(typeof(Location<>).MakeGenericType(ArgumentType));
        }
    }

    public sealed class InArgument<T> : Argument
    {
        internal override bool IsInput
        {
            get { return true; }
        }

        internal override Type ArgumentType
        {
            get { return typeof(T); }
        }
    }

    public sealed class OutArgument<T> : Argument
    {
        internal override bool IsInput
        {
            get { return false; }
        }

        internal override Type ArgumentType
        {
            get { return typeof(T); }
        }
    }

    /// <summary>
    /// Marks an argument that must be given a value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class RequiredArgumentAttribute : Attribute
    {
    }
}
