using System.Collections.Generic;
using System.Linq;

namespace ProfileManagement.Data
{
    /// <summary>
    /// Settings live in two parallel profile arrays, "Keys" and "Values": entry i of Keys names
    /// entry i of Values. Both stay null until the first write.
    /// </summary>
    class Profile : System.Web.Profile.ProfileBase, IProfile
    {
        #region public methods
        /// <summary>
        /// Retrieves the value of the item with the specified key.
        /// </summary>
        /// <param name="key">The key whose value to retrieve from the commodity</param>
        /// <returns>A value from the profile field with the specified key</returns>
        /// <exception cref="KeyNotFoundException"></exception>
        public string this [string key]
        {
            get
            {
                var Keys = (string[])base["Keys"];
                var Values = (string[])base["Values"];

                // A null Keys array means nothing has been stored yet, so every name is unknown.
                if (Keys == null)
                {
                    throw new KeyNotFoundException();
                }

                var listKeys = Keys.ToList();
                var listValues = Values.ToList();
                // Names match by exact, case-sensitive string equality.
                int ndx = listKeys.IndexOf(key);

                if (ndx == -1)
                {
                    throw new KeyNotFoundException();
                }

                return listValues[ndx];
            }
            /// <summary>
            /// Adds an item with the provided key and a value (if one doesn't already exist
            /// to the profile; otherwise replaces the key's value with the provided value
            /// via a lock access by the current logged-in user; this method takes a key and value
            /// </summary>
            /// <param name="key">The key, as a string, to query the profile for</param>
            /// <param name="value">The value associated with the provided key</param>
            set
            {


                // Writes and deletes take the same lock on the interned UserName, so they do not
                // interleave for one user, whatever profile instance they go through.
                lock (string.Intern(UserName))
                {


                    var Keys = (string[])base["Keys"];
                    var Values = (string[])base["Values"];

                    var listKeys = new List<string>();
                    var listValues = new List<string>();

                    if (Keys != null)
                    {
                        listKeys = Keys.ToList();
                        listValues = Values.ToList();
                    }



                    int ndx = listKeys.IndexOf(key);

                    // A new name is appended to both lists, so the indexes stay aligned. Keys
                    // ["a"] and Values ["1"], after setting "b" to "2", become ["a","b"] and
                    // ["1","2"].
                    if (ndx == -1)
                    {
                        listKeys.Add(key);
                        listValues.Add(value);
                    }
                    else
                    {
                        listValues[ndx] = value;
                    }

                    base["Keys"] = listKeys.ToArray();
                    base["Values"] = listValues.ToArray();

                    // Both arrays are written back before Save persists them.
                    Save();

                }

            }
        }
        /// <summary>
        /// Removes the item with the specified key. The key parameter cannot be null.
        /// This method is thread safe
        /// </summary>
        /// <param name="key">The key of the item to remove; must not be null</param>
        /// <exception cref="KeyNotFoundException"></exception>
        public void Delete(string key)
        {

            lock (string.Intern(UserName))
            {

                var Keys = (string[])base["Keys"];
                var Values = (string[])base["Values"];

                if (Keys == null)
                {
                    throw new KeyNotFoundException();
                }


                var listKeys = Keys.ToList();
                var listValues = Values.ToList();
                int ndx = listKeys.IndexOf(key);

                if (ndx == -1)
                {
                    throw new KeyNotFoundException();
                }

                // The same index is removed from both lists to keep them aligned. Deleting "a"
                // from ["a","b"]/["1","2"] leaves ["b"]/["2"].
                listKeys.RemoveAt(ndx);
                listValues.RemoveAt(ndx);

                base["Keys"] = listKeys.ToArray();
                base["Values"] = listValues.ToArray();

                Save();

            }

        }

        #endregion
    }
}
