/*
 * Describes one treatment record with pesticide, location and area details. It builds a display
 * string from its time-of-day code and date text.
 */
using System;
using rentaLix.ServiceConfiguration;

namespace rentaLix.Model
{
    public class TreatmentModel : BaseModel
    {
        public string icon;
        public decimal? Hectares { get; set; }
        public int TreatmentID { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string strTreatmentDate { get; set; }
        public DateTime? TreatmentDate { get; set; }
        public int SourceID { get; set; }
        /// <summary>
        /// Joins the DayTime member name whose value equals TreatmentTime (empty if none matches)
        /// with strTreatmentDate. The date text is parsed by Convert.ToDateTime in the current
        /// culture and formatted as dd-MMM-yy. Unparseable text throws a FormatException.
        /// </summary>
        public string TreatmentDateProp
        {
            get
            {
               return System.Enum.GetName(typeof(DayTime), TreatmentTime) + " " + Convert.ToDateTime(strTreatmentDate).ToString("dd-MMM-yy");
            }
        }
        public int TreatmentTime { get; set; }
        public int? PesticideId { get; set; }
        public decimal? Lat { get; set; }
        public decimal? Lng { get; set; }
        public string PDescription { get; set; }
        public string TreatmentType { get; set; }
        public string TreatmentDateTime { get; set; }
        public int? PesticideTypeID { get; set; }
        public string NAME { get; set; }
        public string CASRN { get; set; }
    }
}
