using System.Drawing;
using System.Windows.Forms;
using stdole;





namespace OfficeAddinSDK
	{
    /// <summary>
    /// This class converts .net images to Office Bitmap.
    /// </summary>
    public class OfficePictureConverter : AxHost {

        /// <summary>
        ///     Creates a new OfficePictureConverter that wraps System.Windows.Forms.AxHost
        /// </summary>
        public OfficePictureConverter() : base(null) {
        }

        /// <summary>
        ///     Converts a <see cref="Image"/> to an IPictureDisp.
        ///
        ///     Used by Office controls to convert icons to the proper COM object type.
        /// </summary>
        /// <param name="image">Image to convert to IPictureDisp</param>
        /// <returns>IPictureDisp equivalent to the given <paramref name="image" /></returns>
        internal static IPictureDisp GetIPictureDispFromPicture(Image image) {
            // The helper turns a managed Image into the OLE picture that Office command bar
            // buttons use for their Picture and Mask.
            return (stdole.IPictureDisp)AxHost.GetIPictureDispFromPicture(image);
        }
    }
    }
