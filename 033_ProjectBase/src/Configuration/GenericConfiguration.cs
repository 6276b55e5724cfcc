using System;

namespace ProjectBase.Configuration
{
    /// <summary>
    /// A named set of parameters. The parameters are copied, so that the configuration stays
    /// serializable whatever dictionary type it is given.
    /// </summary>
    [Serializable]
    public class GenericConfiguration
    {
        private readonly Dictionary _parameters;

        public GenericConfiguration(string name, Dictionary parameters)
        {
            Name = name;
            _parameters = new Dictionary(parameters);
        }

        public string Name { get; private set; }

        public bool TryGetParameter(string key, out string value)
        {
            return _parameters.TryGetValue(key, out value);
        }
    }
}
