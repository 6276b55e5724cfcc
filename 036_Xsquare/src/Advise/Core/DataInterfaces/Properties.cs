namespace Advise.Core.DataInterfaces
{
    /// <summary>
    /// A stored property: a named value of the entity with key FK.
    /// </summary>
    public interface IProperty
    {
        object FK { get; }

        string Name { get; }

        object Value { get; set; }
    }

    /// <summary>
    /// Properties to save or delete together.
    /// </summary>
    public interface IPropertyList
    {
    }
}
