/*
 * Holds a moderation level as an index into Names, so parsing and the text form round-trip:
 * Parse("Moderated") stores index 1 and ToString gives "Moderated" back.
 */
using System;

namespace Valbeto.Evolution.Components
{
    /// <summary>
    /// How a member's posts are moderated; its text form is the level's name.
    /// </summary>
    public struct ModerationLevel
    {
        /// <summary>
        /// The order fixes each level's index, which the static fields below rely on.
        /// </summary>
        static readonly string[] Names = { "Unmoderated", "Moderated" };

        public static readonly ModerationLevel Unmoderated = new ModerationLevel(0);
        public static readonly ModerationLevel Moderated = new ModerationLevel(1);

        readonly int level;

        ModerationLevel(int level)
        {
            this.level = level;
        }

        /// <summary>
        /// Matching is exact and case-sensitive; null and "moderated" are both invalid.
        /// </summary>
        public static bool IsValid(string value)
        {
            return Array.IndexOf(Names, value) >= 0;
        }

        public static ModerationLevel Parse(string value)
        {
            if (!IsValid(value))
                throw new FormatException("Unknown moderation level: " + value);
            return new ModerationLevel(Array.IndexOf(Names, value));
        }

        public override string ToString()
        {
            // A default ModerationLevel has index 0, so it prints "Unmoderated".
            return Names[level];
        }
    }
}
