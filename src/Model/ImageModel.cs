/*
 * Image entry holding bytes, icon text and a MAUI ImageSource for display.
 */
using System.Runtime.CompilerServices;

namespace rentaLix.Model
{
    public class ImageModel : BaseModel
    {
        private bool _IsImage = false;
        private Microsoft.Maui.Controls.ImageSource? _ImageSource;

        public int ImageID { get; set; }
        public string? Icon { get; set; }
        public byte[]? ImageData { get; set; }
        /// <summary>
        /// IsImage and ImageSource set their values through the base type's SetProperty, while
        /// ImageID, Icon and ImageData are plain auto-properties. IsImage starts false.
        /// </summary>
        public bool IsImage { get => _IsImage; set => SetProperty(ref _IsImage, value); }

        public Microsoft.Maui.Controls.ImageSource? ImageSource
        {
            get { return _ImageSource; }
            set { SetProperty(ref _ImageSource, value); }
        }
    }
}
