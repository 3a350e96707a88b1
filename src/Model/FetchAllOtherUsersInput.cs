/*
 * Input for fetching other users: a creator, an optional list of role ids and a user id.
 */
using System.Collections.Generic;

namespace rentaLix.Model
{
    public class FetchAllOtherUsersInput
    {
        public int? CreatedBy { get; set; }
        public List<int>? RoleIDs { get; set; }
        public int UserID { get; set; }
    }
}
