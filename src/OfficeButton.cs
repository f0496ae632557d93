using Microsoft.Office.Core;
using System.Windows.Forms;
using Outlook = Microsoft.Office.Interop.Outlook;
using stdole;
using System.Drawing.Imaging;



namespace OfficeAddinSDK
	{
	/// <summary>
	/// This class represents Office Button. All the buttons that you need to place on the 
	/// Outlook explorer, you would have to create objects of these classes.
	/// </summary>
    public class OfficeButton:OfficeButtonControl
        {

        #region Fields
        internal MsoButtonStyle buttonStyle;
        internal int faceId;
        internal string bitmapName;
        private CommandBarButton commandBarButton;
        #endregion Fields

        #region Constructors
        public OfficeButton(string buttonName, string buttonTooltip,OfficeAddin officeAddin):
                base(buttonName,buttonTooltip,officeAddin)
        {

            // The default is a button showing both icon and caption, with built-in face 59, until
            // a subclass or caller changes it.
            this.ButtonType=MsoControlType.msoControlButton;
            this.buttonStyle=MsoButtonStyle.msoButtonIconAndCaption;
            this.faceId=59;
        }
        #endregion Constructors

        #region Methods
        /// <summary>
        /// If a button is specified this method will be called to perform the action to 
        /// be performed when this button is clicked.
        /// </summary>
        /// <param name="cmdBarButton">Reference to CommandBarButton object.</param>
        /// <param name="cancel">Flag to confirm.</param>
        public virtual void OnClick(CommandBarButton cmdBarButton, ref bool cancel)
            {
            }

        /// <summary>
        /// Empty by default; override to react when the Outlook selection changes.
        /// </summary>
        public virtual void OnSelectionChange()
            {
            }

       #endregion Methods

        #region Properties
        /// <summary>
        /// This is set once the control has been created on a command bar, and it stays null until
        /// then.
        /// </summary>
        public CommandBarButton CommandBarButton
            {
            get
                {
                return commandBarButton;
                }
            set
                {
                commandBarButton=value;
                }
            }

        public MsoButtonStyle ButtonStyle
            {
            get
                {
                return buttonStyle;
                }
            set
                {
                buttonStyle=value;
                }
            }

        public int FaceId
            {
            get
                {
                return faceId;
                }
            set
                {
                faceId=value;
                }
            }

        /// <summary>
        /// This names a bitmap to use instead of the built-in face.
        /// </summary>
        public string BitmapName
            {
            get
                {
                return bitmapName;
                }
            set
                {
                bitmapName=value;
                }
            }
        #endregion Properties

        public override void Dispose()
            {
            // Only our reference is cleared; the toolbar control itself stays.
            commandBarButton=null;
            base.Dispose ();
            }
        }
    }
