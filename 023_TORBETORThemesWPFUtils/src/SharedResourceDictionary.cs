/*
 * Setting Source loads a given URI only the first time it is seen and records this instance in a
 * static URI-keyed map, while later instances with the same URI merge that first instance instead
 * of loading again.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace TORBETOR.Themes.WPF.Utils
{
    public class SharedResourceDictionary : ResourceDictionary
    {
        public static Dictionary<Uri, ResourceDictionary> SharedDictionaries = new Dictionary<Uri, ResourceDictionary>();

        private Uri _sourceUri;
        /// <summary>
        /// The new modifier hides the base Source, so this setter runs only when the object is
        /// accessed through the SharedResourceDictionary type.
        /// </summary>
        public new Uri Source
        {
            get => _sourceUri;
            set
            {
                _sourceUri = value;

                if (!SharedDictionaries.ContainsKey(value))
                {
                    base.Source = value;

                    SharedDictionaries.Add(value, this);
                }
                else
                {
                    // A repeat instance leaves base.Source unset and reaches the cached entries
                    // only through its merged dictionaries.
                    MergedDictionaries.Add(SharedDictionaries[value]);
                }
            }
        }
    }
}
