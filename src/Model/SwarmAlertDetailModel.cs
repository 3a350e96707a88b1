/*
 * Holds the full detail of one swarm alert: sender, owner and contact details, address, decimal
 * position, collector and collection state, and image references. Every member is a plain
 * auto-property except NewImageUrl, which stores through SetProperty.
 */
using SQLite;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using rentaLix.ServiceConfiguration;

namespace rentaLix.Model
{
    public class SwarmAlertDetailModel : BaseModel
    {
        public SwarmType SwarmType { get; set; }
        public int SwarmID { get; set; }
        public int? CollectorID { get; set; }
        /// <summary>
        /// CollectionStatus is a non-nullable int here, so a new instance starts at 0.
        /// </summary>
        public int CollectionStatus { get; set; }
        public DateTime? CollectionDate { get; set; }
        public string Title { get; set; }
        public string Body { get; set; }
        public DateTime? SendDate { get; set; }
        public string SendBy { get; set; }
        public string ZipCode { get; set; }
        public string ContactOwnerName { get; set; }
        public string PName { get; set; }
        public string PTelephone { get; set; }

        public decimal Latitude { get; set; }
        public decimal Longitude { get; set; }
        public string OwnerTelephoneNumber { get; set; }
        public string LocationAddress { get; set; }
        public string Note { get; set; }
        public string Address { get; set; }
        public int? DeliverRequestID { get; set; }
        public string ClientIPAddress { get; set; }
        public string ClientDomainName { get; set; }
        public string Description { get; set; }
        public string Other { get; set; }
        public byte? SwarmApiType { get; set; }
        public string UserEmailID { get; set; }
        public bool? IsCommercial { get; set; }
        public List<int> ImagesList { get; set; }
        private List<string> _newImageUrl;
        /// <summary>
        /// Only assigning a whole new list passes through SetProperty; adding to or removing from
        /// the existing list never reaches this setter. ImagesList, by contrast, holds integers.
        /// </summary>
        public List<string> NewImageUrl
        {
            get { return _newImageUrl; }
            set { SetProperty(ref _newImageUrl, value); }
        }
    }
}
