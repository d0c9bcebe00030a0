/*
 * A comment entity holding its content-type ids, container, author, creation time, approval flag
 * and body, together with fixed Guid ids for the comment content types.
 */
using System;
using System.Collections.Generic;
using Valbeto.Evolution.Components;

namespace Valbeto.Evolution.Extensibility.Api.Entities.Version1
{
    /// <summary>
    /// A comment on a piece of content.
    /// </summary>
    public class Comment
    {
        /// <summary>
        /// Get-only and created up front, so callers add type ids to it rather than replace the
        /// list.
        /// </summary>
        public List<Guid> Types { get; } = new List<Guid>();
        public object Container { get; set; }
        public User User { get; set; }
        public DateTime DateCreated { get; set; }
        public bool IsApproved { get; set; }
        public string Body { get; set; }
    }

    public static class ContentTypes
    {
        public static readonly Guid Comment = new Guid("5d9c4d52-6a3e-4c3b-9a6e-2f1c0c9b7a01");
        public static readonly Guid PageComment = new Guid("5d9c4d52-6a3e-4c3b-9a6e-2f1c0c9b7a02");
    }
}
