namespace rentaLix.Model
{
    /// <summary>
    /// A device token as the server keeps it: the LogOutModel that SaveAppTokenNew stores, plus
    /// whether it is this device's.
    /// </summary>
    public class AppTokenModel : LogOutModel
    {
        public bool IsActive { get; set; }
    }
}
