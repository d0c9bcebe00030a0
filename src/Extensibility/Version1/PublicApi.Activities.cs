using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Valbeto.Evolution.Components;

namespace Valbeto.Evolution.Extensibility.Version1
{
    public static partial class PublicApi
    {
        public static IActivities Activities { get; } = new ActivitiesApi();
    }

    public interface IActivities
    {
        IEnumerable<string> GetStyles(string pattern);
    }

    /// <summary>
    /// The activity story styles, from the ActivityStoryStyles store.
    /// </summary>
    public class ActivitiesApi : IActivities
    {
        /// <summary>
        /// The styles whose names match the pattern, ignoring case; "*" matches any run of
        /// characters and "?" any one.
        /// </summary>
        public IEnumerable<string> GetStyles(string pattern)
        {
            var match = new Regex("^" + Regex.Escape(pattern ?? "*").Replace(@"\*", ".*").Replace(@"\?", ".") + "$", RegexOptions.IgnoreCase);
            return DataStore.Load<List<string>>("ActivityStoryStyles").Where(s => match.IsMatch(s)).ToList();
        }
    }
}
