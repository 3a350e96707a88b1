/*
 * Indexes locally saved records by a Guid key, with an optional UniqueID, save time, type and
 * description.
 */
using System;
using SQLite;

namespace rentaLix.Model
{
    public class LocalDBIndexModel
    {
        [PrimaryKey]
        public Guid IndexID { get; set; }
        public Guid? UniqueID { get; set; }
        public DateTime SavedDate { get; set; }
        public string Type { get; set; }
        public string Description { get; set; }
    }
}
