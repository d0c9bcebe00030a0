/*
 * Models profile fields and their groups for storage. A field has a type, optional choices and a
 * name that may carry tokens; Evaluate returns that name through
 * ContentFragmentTokenService.EvaluateName. A group stores only field ids and rebuilds its Fields
 * on every read from the registered IUserProfileService. A group therefore holds no copy of a
 * field, and edits to a field show in every group that lists it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Valbeto.Evolution.Components
{
    public enum UserProfileFieldType
    {
        Text = 0,
        Int = 1,
        DateTime = 2,
        Dropdown = 3,
        Radio = 4,
        Checkbox = 5,
        Badge = 6,
        Token = 7,
        TokenString = 8
    }

    public interface IFragmentParameters
    {
        Guid ID { get; }
        string Name { get; }
        string Value { get; }
    }

    public interface IUserProfileField
    {
        Guid ID { get; }
        string Name { get; }
    }

    /// <summary>
    /// Content whose name may hold tokens; Evaluate gives the name with them evaluated.
    /// </summary>
    public interface IContentFragmentToken
    {
        string Evaluate(object context);
    }

    /// <summary>
    /// An immutable choice, since only the constructor sets its values; UserProfileFieldChoice, by
    /// contrast, has public setters the serializer can fill.
    /// </summary>
    public class FieldChoiceParameter : IFragmentParameters
    {
        public FieldChoiceParameter(Guid id, string name, string value)
        {
            ID = id;
            Name = name;
            Value = value;
        }

        public Guid ID { get; private set; }
        public string Name { get; private set; }
        public string Value { get; private set; }
    }

    [Serializable]
    public class UserProfileFieldChoice : IFragmentParameters
    {
        public Guid ID { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
    }

    [Serializable]
    public class UserProfileField : IUserProfileField, IContentFragmentToken
    {
        public Guid ID { get; set; }
        public string Name { get; set; } = "";
        public string InternalName { get; set; } = "";
        public string ApplicationKey { get; set; } = "";
        public UserProfileFieldType FieldType { get; set; }
        public bool IsSearchable { get; set; }
        public List<UserProfileFieldChoice> Choices { get; set; } = new List<UserProfileFieldChoice>();

        /// <summary>
        /// True only for the three types that pick from Choices; Badge, Token and TokenString are
        /// excluded.
        /// </summary>
        public bool IsMultipleChoice
        {
            get { return FieldType == UserProfileFieldType.Dropdown || FieldType == UserProfileFieldType.Radio || FieldType == UserProfileFieldType.Checkbox; }
        }

        /// <summary>
        /// The context argument is not used; only Name is evaluated.
        /// </summary>
        public string Evaluate(object context)
        {
            return ContentFragmentTokenService.EvaluateName(Name);
        }
    }

    /// <summary>
    /// A group of profile fields, kept as the ids of its fields in order.
    /// </summary>
    public class UserProfileFieldGroup : IContentFragmentToken
    {
        public Guid ID { get; set; }
        public string Name { get; set; } = "";
        public string ApplicationKey { get; set; } = "";
        public List<Guid> FieldIds { get; set; } = new List<Guid>();

        [XmlIgnore]
        public IEnumerable<UserProfileField> Fields
        {
            get
            {
                // ToDictionary throws if two fields share an ID.
                var fields = Valbeto.Evolution.Context.Current.Resolve<IUserProfileService>().GetUserFields().ToDictionary(f => f.ID);
                // Keeps the order of FieldIds and skips ids with no matching field, so ids [b, a,
                // missing] give fields b then a.
                return FieldIds.Where(fields.ContainsKey).Select(id => fields[id]).ToArray();
            }
        }

        public void AddField(Guid id)
        {
            // Removing first moves an existing id to the end instead of adding it twice: [a, b]
            // with AddField(a) becomes [b, a].
            FieldIds.Remove(id);
            FieldIds.Add(id);
        }

        public void RemoveField(Guid id)
        {
            // An absent id leaves the list unchanged.
            FieldIds.Remove(id);
        }

        public string Evaluate(object context)
        {
            return ContentFragmentTokenService.EvaluateName(Name);
        }
    }
}
