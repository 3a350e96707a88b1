/*
 * Flat row for a list of swarm alerts, with notifier and collector ids and names, contact details,
 * collection status and position. It derives from no base model, and every member is a plain
 * auto-property. Its ids, dates and flags are nullable, so absent values stay null instead of
 * becoming zero.
 */
using SQLite;
using System;
using rentaLix.ServiceConfiguration;

namespace rentaLix.Model
{
    public class SwarmAlertListModel
    {
        public int SwarmID { get; set; }
        public int? NotifierID { get; set; }
        public int? CollectorID { get; set; }
        public string Title { get; set; }
        public string Body { get; set; }
        public string SendBy { get; set; }
        public DateTime? Date { get; set; }
        public string PostCode { get; set; }
        public string FullName { get; set; }
        public string CollectorName { get; set; }
        public int? CollectionStatus { get; set; }
        public bool? PictureExists { get; set; }
        public string strDate { get; set; }
        public string ContactOwnerName { get; set; }
        public string PesticideTelephoneNumber { get; set; }
        public string PName { get; set; }
        public string ContactTelephoneNumber { get; set; }
        public string LocationAddress { get; set; }
        public string CollectorUserName { get; set; }
        public string NotifierUserName { get; set; }
        /// <summary>
        /// Position is held as lat and lang, both nullable decimals.
        /// </summary>
        public decimal? lat { get; set; }
        public decimal? lang { get; set; }
        public DateTime? ReceiveDate { get; set; }
        public string ClientIPAddress { get; set; }
        public string ClientDomainName { get; set; }
    }
}
