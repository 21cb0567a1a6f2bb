/*
 * Declares an empty class whose parameterless constructor does nothing.
 */
namespace Common_SignalR_Infrastructure2
{
    public class Class1
    {
        public Class1()
        {

        }
    }
}
