/*
 * A user name with a selection flag whose setter goes through the inherited SetProperty.
 */
namespace rentaLix.Model
{
    public class FetchAllOtherUsersModel : BaseModel
    {
        private bool _IsSelected;
        public string UserName { get; set; }
        public bool IsSelected
        {
            get { return _IsSelected; }
            set { SetProperty(ref _IsSelected, value); }
        }
    }
}
