/*
 * Describes one device with its modem, SIM and ownership data; it has no base class and no SQLite
 * attributes.
 */
using System;


namespace rentaLix.Model
{
    public class CubeListModel
    {
        public int device_idx { get; set; }
        public string? FriendlyName { get; set; }
        public int? ModemTypeID { get; set; }
        public string? ModemType { get; set; }
        public string? serial_no { get; set; }
        /// <summary>
        /// imei is a non-nullable long, so an unset value reads 0.
        /// </summary>
        public long imei { get; set; }
        public string? model_no { get; set; }
        public string? iccid { get; set; }
        public string? fw_version { get; set; }
        /// <summary>
        /// Each nullable date has a string twin (strLastUpdated, strinit_date, strSimExpireDate)
        /// that is set on its own; nothing here derives one from the other.
        /// </summary>
        public DateTime? LastUpdated { get; set; }
        public string? strLastUpdated { get; set; }
        public DateTime? init_date { get; set; }
        public string? strinit_date { get; set; }
        public int? CubeTypeID { get; set; }
        public int? OwnerUserID { get; set; }
        public string? OwnerUserName { get; set; }
        /// <summary>
        /// state_code and status_code are nullable, so null means no value was supplied.
        /// </summary>
        public int? state_code { get; set; }
        public int? status_code { get; set; }
        public bool? IsNoteExists { get; set; }
        public DateTime? SimExpireDate { get; set; }
        public string? AgentFullName { get; set; }
        public string? AgentUserName { get; set; }
        public string? strSimExpireDate { get; set; }
    }
}
