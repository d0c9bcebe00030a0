/*
 * Mail account protocols, plain or SSL; numbering starts at 1, so zero names no member.
 */
namespace Valbeto.MailGateway.Common.Components
{
    public enum MailAccountType
    {
        Imap = 1,
        Pop3 = 2,
        ImapSSL = 3,
        Pop3SSL = 4
    }
}
