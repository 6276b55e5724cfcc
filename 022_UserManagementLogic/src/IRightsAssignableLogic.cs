/*
 * Contract for objects that expose a rights collection and persist changes through Save.
 */
using System.Collections.Generic;

namespace UserManagement.Logic
{
    public interface IRightsAssignableLogic
    {
        ICollection<RightLogic> Rights { get; }

        void Save();
    }
}
