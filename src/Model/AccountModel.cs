/*
 * Local SQLite row holding an account's user name and password, keyed by a nullable Guid.
 */
using SQLite;
using System;

namespace rentaLix.Model
{
    public class AccountModel
    {
        [PrimaryKey]
        public Guid? UniqueID { get; set; }
        public string? UserName { get; set; }
        public string? Password { get; set; }
    }
}
