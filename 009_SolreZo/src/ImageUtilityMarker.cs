/*
 * Declares an empty public class that has no members or behavior.
 */
namespace SolreZo
{
    public class ImageUtilityMarker
    {

    }

}
