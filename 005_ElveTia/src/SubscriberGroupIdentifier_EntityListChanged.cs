/*
 * Narrows group equality to Guid plus EntityName. Identifiers for different entities under the
 * same Guid are therefore not equal, and they usually hash apart.
 */
using System;

namespace ElveTia
{
    public class SubscriberGroupIdentifier_EntityListChanged : BaseSubscriberGroupIdentifier
    {

        public override int GetHashCode()
        {
            // Combines the two string hashes with a fixed multiplier. Equal identifiers have equal
            // fields and so get equal hashes.
            int hashCode = Guid.GetHashCode();
            hashCode = hashCode * -1521134295 + EntityName.GetHashCode();
            return hashCode;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (!(obj is SubscriberGroupIdentifier_EntityListChanged))
                return false;

            var that = ((SubscriberGroupIdentifier_EntityListChanged)obj);
            return that.Guid == this.Guid && that.EntityName == this.EntityName;
        }

        public string EntityName { get; set; } = "";
    }


}
