/*
 * Holds one received message along with values computed for display: a background colour from the
 * app theme, an unread flag, and a collected flag worked out from collection state. These getters
 * read other members on each call and store nothing, so they follow IsRead, CollectorPending and
 * CollectionStatus directly.
 */
using System;
using Microsoft.Maui.Devices;
using rentaLix.ServiceConfiguration;

namespace rentaLix.Model
{
    public class MessageModel : BaseModel
    {
        private string _BackColor;
        /// <summary>
        /// Returns "#000000" only when the requested theme's name is "Dark"; Light and Unspecified
        /// both give "#F1F1F1". The value passed to the setter does not change what the getter
        /// returns.
        /// </summary>
        public string BackColor
        {
            get
            {
                if (Microsoft.Maui.Controls.Application.Current.RequestedTheme.ToString() == "Dark")
                { return "#000000"; }
                else
                { return "#F1F1F1"; }


            }
            set { SetProperty(ref _BackColor, value); }
        }
        public int MailID { get; set; }
        public string Title { get; set; }
        public string Body { get; set; }
        public int? SendTo { get; set; }
        public string SendBy { get; set; }
        public string PesticideName { get; set; }
        public string ShortBody { get; set; } = "";
        public string strSendDate { get; set; }
        public DateTime? Date { get; set; }
        public bool IsRead { get; set; }
        private bool _IsReadNew;
        public bool IsReadNew 
        { 
            get { return !IsRead; }
            set { SetProperty(ref _IsReadNew, value); }
        }
        public int? PrimaryID { get; set; }
        public byte? TypeID { get; set; }
        public int SenderID { get; set; }
        public decimal? Latitude { get; set; }
        public decimal? Longitude { get; set; }
        public string DisplaySendBy { get; set; }
        public string DisplaySendTo { get; set; }
        public string NotifierName { get; set; }
        public int SwarmID { get; set; }

        public bool CollectorPending { get; set; }
        public int? CollectionStatus { get; set; }
        /// <summary>
        /// False while CollectorPending is true, or when CollectionStatus equals the Pending or
        /// Successful value of CollectorStatus. It is true otherwise, so CollectorPending false
        /// with CollectionStatus null gives true.
        /// </summary>
        public bool IsCollected
        {
            get
            {
                if (CollectorPending == true)
                {
                    return false;
                }

                if (CollectionStatus == (int)CollectorStatus.Pending || CollectionStatus == (int)CollectorStatus.Successful)
                {
                    return false;
                }

                return true;
            }
        }

        private bool _IsVisible;
        public bool IsVisible
        {
            set { SetProperty(ref _IsVisible, value); }
        }
    }
}
