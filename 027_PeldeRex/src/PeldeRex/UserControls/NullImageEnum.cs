/*
 * Placeholder image choices; after -1 the members count up implicitly, None 0 through
 * NoGenderAnonymouseEmp 5.
 */
namespace PeldeRex.UserControls
{
    public enum NullImageEnum
    {
        /// <summary>
        /// Being -1, this is not the default; default(NullImageEnum) is None at 0.
        /// </summary>
        IdHasNoEffect = -1,
        None,
        MaleAnonymouse,
        FemaleAnonymouse,
        MaleAnonymouseEmp,
        FemaleAnonymouseEmp,
        NoGenderAnonymouseEmp
    }
}
