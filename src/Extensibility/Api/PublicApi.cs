using Valbeto.Evolution.Extensibility.Api.Version1;

namespace Valbeto.Evolution.Extensibility.Api
{
    /// <summary>
    /// The API's entry points that live beside the entity types.
    /// </summary>
    public static class PublicApi
    {
        public static IMailingLists MailingLists { get; } = new MailingListsApi();
    }
}
