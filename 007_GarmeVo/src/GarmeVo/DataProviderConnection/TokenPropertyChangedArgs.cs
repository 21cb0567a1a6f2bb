/*
 * Event data that carries the name of a changed token property, given through the constructor.
 */
namespace GarmeVo.DataProviderConnection
{
    public class TokenPropertyChangedArgs : EventArgs
    {    
        public string PropertyName { get; set; } 
        public TokenPropertyChangedArgs(string propertyName)
        {
            PropertyName = propertyName;
        }
    }
}
