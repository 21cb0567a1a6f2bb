/*
 * Gives subscriber group identifiers value equality on their Guid string. Two instances with the
 * same Guid are equal and share a hash code, so they match as dictionary or set keys.
 */
using System;

namespace ElveTia
{
    public class BaseSubscriberGroupIdentifier: IBaseSubscriberGroupIdentifier
    {
        public override int GetHashCode()
        {
            return Guid.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (!(obj is BaseSubscriberGroupIdentifier))
                return false;

            var that = ((BaseSubscriberGroupIdentifier)obj);
            return that.Guid == this.Guid;
        }

        public string Guid { get; set; } = "";

    }

}
