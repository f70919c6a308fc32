/*
 * A configuration file kept whole in the database, with FileContent holding its raw bytes.
 * ConfigDbContext stores Type and GeneratedFrom as enum names and indexes CreatedOn and
 * ModifiedOn.
 */
using System;

namespace Database.Model
{
    public class ConfigurationFile
    {
        public int ConfigurationFileId { get; set; }

        public string Name { get; set; }

        public ConfigurationFileType Type { get; set; }

        public string CreatedByUsername { get; set; }

        public DateTime CreatedOn { get; set; }

        public string ModifiedByUsername { get; set; }

        public DateTime ModifiedOn { get; set; }

        public ConfigurationFileGeneratedFrom GeneratedFrom { get; set; }

        public byte[] FileContent { get; set; }
    }
}
