/*
 * Lists whether a request message is optional, required or not allowed.
 */
namespace Valbeto.Evolution.Configuration
{
    public enum RequireRequestMessageTypes
    {
        Optional = 0,
        Required = 1,
        NotAllowed = 2
    }
}
