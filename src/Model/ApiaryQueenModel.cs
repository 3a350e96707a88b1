/*
 * Bindable queen entry, stored in SQLite under an auto-increment PrimaryId.
 */
using Prism.Mvvm;
using SQLite;
using System;

namespace rentaLix.Model
{
    public class ApiaryQueenModel : BindableBase
    {
        private string _Icon = "\uF130";
        [PrimaryKey, AutoIncrement]
        public int PrimaryId { get; set; }
        /// <summary>
        /// Icon is not stored. Its setter uses Prism's SetProperty, which raises PropertyChanged
        /// only when the value changes.
        /// </summary>
        [Ignore]
        public string Icon
        {
            get { return _Icon; }
            set { SetProperty(ref _Icon, value); }
        }
        public int ApiaryQueenID { get; set; }
        public string? QueenName { get; set; }
        public string? KeyName { get; set; }
        /// <summary>
        /// Defaults to the Space member of QueenTypeTickType, stored as its int value.
        /// </summary>
        public Int32 QueenType { get; set; } = (int)QueenTypeTickType.Space;
    }
}
