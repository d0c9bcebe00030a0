// Stand-in for Valbeto.Glow's ClientScriptInclude: a script file that a control registers
// with the page once, by type and key.
using System;
using System.Web.UI;

namespace Valbeto.Glow
{
    public class ClientScriptInclude
    {
        public ClientScriptInclude(Type type, string key, string url)
        {
            Type = type;
            Key = key;
            Url = url;
        }

        public Type Type { get; private set; }
        public string Key { get; private set; }
        public string Url { get; private set; }

        public void Register(Page page)
        {
            page.ClientScript.RegisterClientScriptInclude(Type, Key, Url);
        }
    }
}
