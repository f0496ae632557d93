/*
 * Describes a popup menu control for an Outlook command bar. OfficeAddin.AddPopupButton finds or
 * creates the popup, stores it on this object, calls InitializeButtons and then registers it in
 * ButtonList. AddButton(popup, button) later uses the stored popup as the parent for sub-buttons.
 */
using Microsoft.Office.Core;


namespace OfficeAddinSDK
	{
    /// <summary>
    /// This class represents PopupButton. This button lets user add one Popups
    /// to the Outlook Explorer window.
    /// </summary>
    public class OfficePopupButton:OfficeButtonControl
        {
        #region Fields
        private bool isPriorityDropped;
        private CommandBarPopup commandBarPopup;
        #endregion Fields

        public OfficePopupButton(string buttonName, 
                            string buttonTooltip, 
                            OfficeAddin officeAddin):base(buttonName,buttonTooltip,officeAddin)
            {
            this.ButtonType=MsoControlType.msoControlButtonPopup;
            this.isPriorityDropped=true;
            }

        #region Properties
        public bool IsPriorityDropped
            {
            get
                {
                return isPriorityDropped;
                }
            set
                {
                isPriorityDropped=value;
                }

            }

        /// <summary>
        /// Null until AddPopupButton assigns it, so sub-buttons can only be added once the popup
        /// itself has been added.
        /// </summary>
        public CommandBarPopup CommandBarPopup
            {
            get
                {
                return commandBarPopup;
                }
            set
                {
                commandBarPopup=value;
                }
            }
        #endregion //Properties

        /// <summary>
        /// Add the subbuttons to this PopupButton
        /// </summary>
        public virtual void InitializeButtons()
            {
            }

        public override void Dispose()
            {
            // Only the stored reference is cleared; the control stays on its command bar.
            commandBarPopup=null;
            base.Dispose ();
            }
        }
    }
