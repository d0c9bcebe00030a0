/*
 * Keeps the user profile fields and field groups in one UserProfileStore, saved through DataStore
 * under the name UserProfile. Reads load the store and return its lists. Each update loads the
 * store, adds or replaces one entry by ID and saves the whole store back. Updates run inside a
 * lock shared by all instances, so two updates in this process cannot interleave their load and
 * save.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Valbeto.Evolution.Components
{
    public interface IUserProfileService
    {
        IEnumerable<UserProfileField> GetUserFields();
        IEnumerable<UserProfileFieldGroup> GetUserFieldGroups();
        UserProfileFieldGroup GetUserFieldGroup(Guid groupId);
        void UpdateUserProfileField(UserProfileField field, IEnumerable<IFragmentParameters> choices);
        void UpdateUserProfileFieldGroup(UserProfileFieldGroup group);
    }

    /// <summary>
    /// The profile store in App_Data: the fields with their choices and the groups of fields.
    /// </summary>
    public class UserProfileStore
    {
        /// <summary>
        /// Both lists start empty rather than null, so a new store can be read and added to at
        /// once.
        /// </summary>
        public List<UserProfileField> Fields { get; set; } = new List<UserProfileField>();
        public List<UserProfileFieldGroup> Groups { get; set; } = new List<UserProfileFieldGroup>();
    }

    public class UserProfileService : IUserProfileService
    {
        const string StoreName = "UserProfile";
        /// <summary>
        /// Static, so every instance of the service shares it, not only the one that Context holds.
        /// </summary>
        static readonly object SyncRoot = new object();

        public IEnumerable<UserProfileField> GetUserFields()
        {
            return DataStore.Load<UserProfileStore>(StoreName).Fields;
        }

        public IEnumerable<UserProfileFieldGroup> GetUserFieldGroups()
        {
            return DataStore.Load<UserProfileStore>(StoreName).Groups;
        }

        public UserProfileFieldGroup GetUserFieldGroup(Guid groupId)
        {
            // Returns null when no group carries the id.
            return GetUserFieldGroups().FirstOrDefault(g => g.ID == groupId);
        }

        /// <summary>
        /// Adds the field when it is new and replaces its choices by the given ones, in their order;
        /// a choice without an id gets a new one.
        /// </summary>
        public void UpdateUserProfileField(UserProfileField field, IEnumerable<IFragmentParameters> choices)
        {
            // Choices are rebuilt before the lock, keeping only each choice's id, name and value.
            // A choice whose ID is Guid.Empty gets a fresh id, while any other choice keeps its
            // own.
            field.Choices = choices.Select(c => new UserProfileFieldChoice { ID = c.ID == Guid.Empty ? Guid.NewGuid() : c.ID, Name = c.Name, Value = c.Value }).ToList();
            lock (SyncRoot)
            {
                var store = DataStore.Load<UserProfileStore>(StoreName);
                // The second test means an empty id never matches. So a field with Guid.Empty, or
                // with an id the store lacks, takes the add branch and gets a new ID there.
                int index = store.Fields.FindIndex(f => f.ID == field.ID && field.ID != Guid.Empty);
                if (index < 0)
                {
                    // This sets the ID on the caller's own field object, so the caller can read
                    // the id that was stored.
                    field.ID = Guid.NewGuid();
                    store.Fields.Add(field);
                }
                else
                    store.Fields[index] = field;
                DataStore.Save(StoreName, store);
            }
        }

        public void UpdateUserProfileFieldGroup(UserProfileFieldGroup group)
        {
            lock (SyncRoot)
            {
                var store = DataStore.Load<UserProfileStore>(StoreName);
                // Unlike fields, a group keeps the ID it carries. A new group with Guid.Empty is
                // added as it is, and a later group with Guid.Empty then replaces it.
                int index = store.Groups.FindIndex(g => g.ID == group.ID);
                if (index < 0)
                    store.Groups.Add(group);
                else
                    store.Groups[index] = group;
                DataStore.Save(StoreName, store);
            }
        }
    }
}
