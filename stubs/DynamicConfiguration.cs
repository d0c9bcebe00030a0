// Stand-in for Valbeto.DynamicConfiguration: groups of named properties kept in memory,
// a group created on first use of its id.
using System;
using System.Collections.Concurrent;

namespace Valbeto.DynamicConfiguration.Components
{
    public class DynamicConfiguration
    {
        static readonly DynamicConfiguration instance = new DynamicConfiguration();
        readonly ConcurrentDictionary<Guid, ConfigurationGroup> groups = new ConcurrentDictionary<Guid, ConfigurationGroup>();

        public static DynamicConfiguration Instance { get { return instance; } }

        public ConfigurationGroup this[Guid id]
        {
            get { return groups.GetOrAdd(id, key => new ConfigurationGroup()); }
        }
    }

    public class ConfigurationGroup
    {
        readonly ConcurrentDictionary<string, ConfigurationProperty> properties = new ConcurrentDictionary<string, ConfigurationProperty>();

        public ConfigurationProperty Property(string name)
        {
            return properties.GetOrAdd(name, key => new ConfigurationProperty());
        }
    }

    public class ConfigurationProperty
    {
        public string Value { get; set; }
    }
}
