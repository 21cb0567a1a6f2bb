/*
 * Handler signature for events that report a token property change.
 */
namespace GarmeVo.DataProviderConnection
{
    public delegate void TokenPropertyChangedHandler(object sender, TokenPropertyChangedArgs e);
}
