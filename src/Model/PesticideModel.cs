/*
 * Represents a selectable pesticide entry with a shortened display name and a selection flag
 * stored through SetProperty.
 */
using SQLite;

namespace rentaLix.Model
{
    public class PesticideModel : BaseModel
    {
        /// <summary>
        /// Backing field for IsSelectedPesticide, starting false.
        /// </summary>
        public bool _isSelectedPesticide = false;
        public int PesticideTypeID { get; set; }
        public int SourceID { get; set; }
        public int UserPesticideId { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Names longer than 25 characters become their first 25 characters plus " .....", so a
        /// 30-character name gives 31 characters. Name must be non-null when this is read, because
        /// its Length is used directly.
        /// </summary>
        public string PesticideName
        {
            get
            {
                string name;
                if (Name.Length > 25)
                {
                    name = Name.Substring(0, 25) + " .....";
                }
                else
                {
                    name = Name;
                }
                return name;
            }
        }

        public bool IsSelectedPesticide
        {
            get { return _isSelectedPesticide; }
            set
            {
                SetProperty(ref _isSelectedPesticide, value);
            }
        }


        public string Description { get; set; }
        public string Company { get; set; }
        public string ActiveIngredients { get; set; }

    }
}
