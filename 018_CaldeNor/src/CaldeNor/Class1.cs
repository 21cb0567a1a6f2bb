/*
 * Declares an empty public class with no members or behavior.
 */
namespace CaldeNor
{
    public class Class1
    {

    }
}
