/*
 * Defines two message shapes. SendMessageModel carries what composing and sending needs:
 * recipients, device and message id lists, contact method, a push flag and an optional draft id.
 * SentMailModel repeats most of those fields and adds read state, image URLs, collection state and
 * display values. Its BackColor reads MessagePageViewModel's static current type and the app theme
 * on every get, so the colour follows the selected list and theme without stored state.
 */
using System;
using rentaLix.ServiceConfiguration;

namespace rentaLix.Model
{
    public class SendMessageModel : BaseModel
    {
        public int MailID { get; set; }
        public string Title { get; set; }
        public string Body { get; set; }
        public DateTime? SendDate { get; set; }
        public string strSendDate { get; set; }
        public DateTime? SentDate { get; set; }
        public short? AppearOn { get; set; }
        public string SendBy { get; set; }
        public int? SendTo { get; set; }
        public string FullName { get; set; }
        public string[] UserNameList { get; set; }
        public string From { get; set; }
        public string To { get; set; }
        public DateTime? Date { get; set; }
        public int SenderID { get; set; }
        public short? ContactMethod { get; set; }
        public int[] DeviceIdList { get; set; }
        public string[] MessageIdList { get; set; }
        public int? LostID { get; set; }
        public bool? IsPushnotficationRequired { get; set; }
        public int? DraftMailID { get; set; }
    }

    public class SentMailModel : BaseModel
    {
        public int MailID { get; set; }
        public string Title { get; set; }
        public string Body { get; set; }
        public DateTime? SendDate { get; set; }
        public string strSendDate { get; set; }
        public DateTime? SentDate { get; set; }
        public short? AppearOn { get; set; }
        public string SendBy { get; set; }
        public int? SendTo { get; set; }
        public string FullName { get; set; }
        public string[] UserNameList { get; set; }
        public string From { get; set; }
        public string To { get; set; }
        public DateTime? Date { get; set; }
        /// <summary>
        /// These two setters are internal, so only code in the same assembly can assign CreatedBy
        /// and CreatedDate.
        /// </summary>
        public int CreatedBy { get; internal set; }
        public DateTime CreatedDate { get; internal set; }
        public short? ContactMethod { get; set; }
        public int[] DeviceIdList { get; set; }
        public string[] MessageIdList { get; set; }
        public int? LostID { get; set; }
        public bool? IsPushnotficationRequired { get; set; }
        public int? DraftMailID { get; set; }

        public bool IsRead { get; set; }
        public string ImageUrl { get; set; }
        /// <summary>
        /// Read state matters only when the current type equals the localized Inbox resource
        /// string. Unread inbox items get "#999999" in a Dark theme or "#bcbcbc" otherwise. Read
        /// inbox items, and every item of any other type, get "#000000" in Dark or "#F1F1F1"
        /// otherwise. The match is exact against the resource text for the current culture, and
        /// assignments are ignored.
        /// </summary>
        public string BackColor
        {
            get
            {
                if (ViewModels.MessagePageViewModel._CurrentType == fentaTo.AppResource.AppResources.Inbox)
                {
                    if (IsRead)
                    {
                        if (Microsoft.Maui.Controls.Application.Current.RequestedTheme.ToString() == "Dark")
                        { return "#000000"; }
                        else
                        { return "#F1F1F1"; }

                    }
                    else
                    {
                        if (Microsoft.Maui.Controls.Application.Current.RequestedTheme.ToString() == "Dark")
                        { return "#999999"; }
                        else
                        { return "#bcbcbc"; }
                    }
                }
                else
                if (Microsoft.Maui.Controls.Application.Current.RequestedTheme.ToString() == "Dark")
                { return "#000000"; }
                else
                { return "#F1F1F1"; }


            }
            set { }
        }

        public bool IsInbox { get; set; }
        public string DisplaySendBy { get; set; }
        public string DisplaySendTo { get; set; }
        public string ImageLostUrl { get; set; }
        public string PesticideName { get; set; }
        public string ShortBody { get; set; }


        public int? PrimaryID { get; set; }
        public byte? TypeID { get; set; }
        public int SenderID { get; set; }
        public decimal? Latitude { get; set; }
        public decimal? Longitude { get; set; }
        public string NotifierName { get; set; }
        public int SwarmID { get; set; }

        public bool CollectorPending { get; set; }
        public int? CollectionStatus { get; set; }
        /// <summary>
        /// False while CollectorPending is true, or when CollectionStatus is the Pending or
        /// Successful value of CollectorStatus. Any other status, including null, gives true.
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
        /// <summary>
        /// This IsVisible has a getter, so a value stored through SetProperty can be read back.
        /// </summary>
        public bool IsVisible
        {
            get => _IsVisible;
            set { SetProperty(ref _IsVisible, value); }
        }
    }
}
