/*
 * Apiary list row in SQLite with an auto-increment Id. Its two flags are computed from TotalHives
 * rather than read from their backing fields, and the delete icon text is set through SetProperty.
 */
using SQLite;
using System.Runtime.CompilerServices;

namespace rentaLix.Model
{
    public class ApriesModel : BaseModel
    {
        private string deleteIcon = "\uF1C0";//Trash Icon
        private bool _IsbeeApiary;
        private bool _IsDeleteIcon;
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public int ApiaryID { get; set; }
        public string? ApiaryName { get; set; }
        public int? NoOfColonies { get; set; }
        public int? TotalHives { get; set; }
        /// <summary>
        /// The getter ignores the backing field. TotalHives 0 gives false, while 5 or null gives
        /// true, because null == 0 is false.
        /// </summary>
        public bool IsbeeApiary
        {
            get
            {
                if (TotalHives == 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            set { SetProperty(ref _IsbeeApiary, value); }
        }
        public string DeleteIcon
        {
            get { return deleteIcon; }
            set { SetProperty(ref deleteIcon, value); }
        }
        /// <summary>
        /// Mirror of IsbeeApiary: true only when TotalHives is exactly 0, and a null count gives
        /// false.
        /// </summary>
        public bool IsDeleteIcon
        {
            get
            {
                if (TotalHives == 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set { SetProperty(ref _IsDeleteIcon, value); }
        }
    }
}
