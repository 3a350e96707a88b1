/*
 * Pairs a decimal VideoPer value with an IsVideoUploading flag; both remain settable after
 * construction.
 */
namespace fentaTo.ViewModels
{
    public class MyVideoUpload
    {
        public MyVideoUpload(decimal videoPer,bool isVideoUploading)
        {
            VideoPer = videoPer;
            IsVideoUploading = isVideoUploading;
        }

        public decimal VideoPer { get; set; }
        public bool IsVideoUploading { set; get; }
    }
}
