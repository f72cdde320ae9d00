using System.Collections.Generic;

namespace Manager.Database.GUIDataHelper
{
    public class UserDataComparer : IEqualityComparer<UserData>
    {
        public bool Equals(UserData x, UserData y)
        {
            // Covers the same reference, including both being null.
            if (x == y)
            {
                return true;
            }
            if (x != null && y != null)
            {
                // Users count as equal only when their GuIds are equal. A null GuId on x throws
                // here.
                return x.GuId.Equals(y.GuId);
            }
            return false;
        }

        public int GetHashCode(UserData obj)
        {
            // Hashes the GuId alone, as Equals compares GuIds only; GuId must not be null.
            return obj.GuId.GetHashCode();
        }
    }
}
