namespace Common_AppLayer.Attributes
{
    //Class to characterize the description of a token
    public class TokenDescriptionAttribute : Attribute
    {
    }
}
