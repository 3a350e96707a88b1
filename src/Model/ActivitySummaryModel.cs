/*
 * Holds one activity record and derives display values from its raw fields: a formatted creation
 * time, a glyph and icon size chosen by activity type, and a label chosen by activity type number.
 * The derived getters recompute on every read, so they follow their source fields at once.
 */
using Microsoft.AppCenter.Analytics;

namespace rentaLix.Model
{
    public class ActivitySummaryModel : BaseModel
    {
        private bool isImageExits;
        private bool isActivityIcon;

       
        public string ActivityType { get; set; }
       

        public int ID { get; set; }
        public int IconSize { get; set; }
        
        /// <summary>
        /// Formats the inherited CreatedDate as abbreviated day name, two-digit day, abbreviated
        /// month, two-digit year, two spaces, then 24-hour time. Returns null when CreatedDate is
        /// null.
        /// </summary>
        public string CreatedDatePro
        {
            get
            {
                return CreatedDate?.ToString("ddd dd-MMM-yy  HH:mm");
            }
            
        }
        public string ActivityIcon 
        { 
            get 
            {
                
                // Reading this getter also writes IconSize, so IconSize holds 30 or 40 only after
                // ActivityIcon has been read. The match on "Tracking" is exact and case-sensitive,
                // and every other type, including null, takes the second branch.
                if (ActivityType == "Tracking")
                {
                   
                    IconSize = 30;
                    return ActivityIcon = "\uF18B";
                }
                else {
                   
                    IconSize = 40;
                    return ActivityIcon = "\uFFC1";
                }
            } 
            set { } 
        }
        public string Latitude { get; set; }
        public string Longitude { get; set; }
        public string Location { get; set; }
        public object strFromDate { get; set; }
        public object strToDate { get; set; }
        public int User_Idx { get; set; }

        public bool IsImageExits
        {
            get
            {
                return isImageExits;
            }
            set
            {
                SetProperty(ref isImageExits, value);
            }
        }

        public bool IsActivityIcon
        {
            get
            {
                // True whenever CompassDegree is non-null, even when it is an empty string.
                return CompassDegree == null ? false : true;
            }
            set
            {
                SetProperty(ref isActivityIcon, value);
            }
        }

        public int ActivityTypeID { get; set; }
        public string Notes { get; set; }
        public string W3Location { get; set; }
        public string ImageUrl { get; set; }
        public decimal CalculateLongitude { get; set; }
        public decimal CalculateLatitude { get; set; }
        public string CompassDegree { get; set; }

        
        public string SwarmOrAH
        {
            get
            {
            // ActivityTypeID 1 gives "Swarm". Any other value, including the default 0, gives
            // "AH". Values assigned through the setter are discarded.
            return ActivityTypeID == 1 ? "Swarm" : "AH";
            }

            set
            {}
        }
    }



}
