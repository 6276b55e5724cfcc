/*
 * A string-to-string dictionary under its own name, marked serializable, with constructors for
 * empty, copied and deserialized instances.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ProjectBase.Configuration
{
    /// <summary>
    /// Named string settings.
    /// </summary>
    [Serializable]
    public class Dictionary : Dictionary<string, string>
    {
        public Dictionary()
        {
        }

        public Dictionary(IDictionary<string, string> dictionary)
            : base(dictionary)
        {
        }

        /// <summary>
        /// Needed so binary deserialization of this Serializable subclass can rebuild its entries
        /// through the base constructor.
        /// </summary>
        protected Dictionary(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
