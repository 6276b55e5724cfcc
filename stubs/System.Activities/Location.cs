// Stands in for System.Activities (WF4) Location, Location<T> and LocationReference.
namespace System.Activities
{
    /// <summary>
    /// Storage of one argument or variable value.
    /// </summary>
    public abstract class Location
    {
        public abstract Type LocationType { get; }

        public object Value
        {
            get { return ValueCore; }
            set { ValueCore = value; }
        }

        protected abstract object ValueCore { get; set; }
    }

    public class Location<T> : Location
    {
        private T _value;

        public override Type LocationType
        {
            get { return typeof(T); }
        }

        public new virtual T Value
        {
            get { return _value; }
            set { _value = value; }
        }

        protected override object ValueCore
        {
            get { return Value; }
            set { Value = (T)value; }
        }
    }

    /// <summary>
    /// A named, typed reference to a location (an argument or a variable).
    /// </summary>
    public abstract class LocationReference
    {
        public string Name
        {
            get { return NameCore; }
        }

        public Type Type
        {
            get { return TypeCore; }
        }

        protected abstract string NameCore { get; }

        protected abstract Type TypeCore { get; }
    }
}
