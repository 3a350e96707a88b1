/*
 * Describes one map marker for a treatment area. Its read-only display properties keep bound text
 * from being null and swap certain spray marker images for coloured ones.
 */
using SQLite;

namespace rentaLix.Model
{
    public class MapPointModel : BaseModel
    {
        public string Title { get; set; }
        /// <summary>
        /// Returns an empty string when Title is null or empty, otherwise Title itself, so the
        /// result is never null.
        /// </summary>
        public string TitlePro
        {
            get
            {
                string title = "";

                if (string.IsNullOrEmpty(Title))
                {
                    title = "";
                }
                else
                {
                    title = Title;
                }
                return title;
            }
        }

        public int TreatmentID { get; set; }
        public decimal? Lat { get; set; }
        public decimal? Lng { get; set; }
        public string Hectares { get; set; }
        public string icon;
        /// <summary>
        /// Maps "sprayCurrent.png" and "SprayImminent.png" to "red.png" and "SprayPlanned.png" to
        /// "green.png". Comparisons are case-sensitive, so "SprayCurrent.png" passes through
        /// unchanged, as do any other name and null.
        /// </summary>
        public string IconPro
        {
            get
            {
                string iconpro = "";

                if (icon == "sprayCurrent.png" || icon == "SprayImminent.png")
                {
                    iconpro = "red.png";
                }
                else if (icon == "SprayPlanned.png")
                {
                    iconpro = "green.png";
                }
                else
                {
                    iconpro = icon;
                }
                return iconpro;
            }
        }
        public string TreatmentName { get; set; }
        public string strTreatmentTime { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Uses the same null-to-empty rule as TitlePro, applied to Description.
        /// </summary>
        public string DescriptionPro
        {
            get
            {
                string description = "";

                if (string.IsNullOrEmpty(Description))
                {
                    description = "";
                }
                else
                {
                    description = Description;
                }
                return description;
            }
        }
        public decimal? CalculateLatitude { get; set; }
        public decimal? CalculateLongitude { get; set; }
        public string CompassDegree { get; set; }
    }
}
