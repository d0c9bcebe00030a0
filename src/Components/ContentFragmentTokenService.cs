/*
 * Evaluates ${resource:name} tokens in text. TryEvaluate swaps each token for the resource string
 * that GlobalizationWeb.GetString returns for that name. EvaluateName resolves the registered
 * IContentFragmentTokenService and returns the name with its tokens evaluated, or unchanged when
 * it has none.
 */
using System.Text.RegularExpressions;
using Valbeto.Evolution.Globalization;

namespace Valbeto.Evolution.Components
{
    public interface IContentFragmentTokenService
    {
        bool TryEvaluate(string text, out string result);
    }

    /// <summary>
    /// Replaces each ${resource:name} token by that resource of Resources.xml.
    /// </summary>
    public class ContentFragmentTokenService : IContentFragmentTokenService
    {
        /// <summary>
        /// Group 1 captures the text up to the first closing brace, so "${resource:Title}" yields
        /// "Title"; "${resource:}" does not match.
        /// </summary>
        static readonly Regex ResourceToken = new Regex(@"\$\{resource:([^}]+)\}");

        public bool TryEvaluate(string text, out string result)
        {
            // Set before any check, so on false the caller gets the input back, null included.
            result = text;
            if (text == null || !ResourceToken.IsMatch(text))
                return false;
            result = ResourceToken.Replace(text, m => GlobalizationWeb.GetString(null, m.Groups[1].Value));
            return true;
        }

        public static string EvaluateName(string name)
        {
            // The name is both the input and the out target, so it stays as it was when no token
            // matches.
            Valbeto.Evolution.Context.Current.Resolve<IContentFragmentTokenService>().TryEvaluate(name, out name);
            return name;
        }
    }
}
