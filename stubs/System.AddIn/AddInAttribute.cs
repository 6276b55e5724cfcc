// Stand-in for System.AddIn.AddInAttribute of the .NET Framework's System.AddIn (absent on Mono).
namespace System.AddIn
{
    /// <summary>
    /// Marks a class as an add-in of the given name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class AddInAttribute : Attribute
    {
        public AddInAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public string Publisher { get; set; }

        public string Version { get; set; }

        public string Description { get; set; }
    }
}
