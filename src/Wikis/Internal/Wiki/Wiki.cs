using System.Collections.Generic;

namespace Valbeto.Evolution.Wikis.Internal.Wiki
{
    /// <summary>
    /// A wiki of the wikis store (~/App_Data/Wikis.xml, a seed file) with its pages.
    /// </summary>
    public class Wiki
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public List<Valbeto.Evolution.Wikis.Internal.Page.Page> Pages { get; set; } = new List<Valbeto.Evolution.Wikis.Internal.Page.Page>();
    }
}
