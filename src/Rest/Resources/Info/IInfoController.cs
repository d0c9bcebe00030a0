/*
 * Contract for a REST controller that answers an info show request with a show response.
 */
using Valbeto.Evolution.Extensibility.Api.Version1;

namespace Valbeto.Evolution.Rest.Resources.Info
{
    public interface IInfoController
    {
        InfoResultShowResponse Show(InfoResultShowRequest request);

    }


}
