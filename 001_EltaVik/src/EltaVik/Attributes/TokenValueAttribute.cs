/*
 * Data-free marker attribute; tagging a member is all it carries.
 */
using System;


namespace EltaVik.Attributes
{
    public class TokenValueAttribute : Attribute
    {
        #region Construktor
        public TokenValueAttribute()
        {}
        #endregion
    }
}
