using System;
//Outlook
using Microsoft.Office.Core;
using Outlook = Microsoft.Office.Interop.Outlook;


namespace OfficeAddinSDK
    {
    /// <summary>
    /// Base class for all office addin button types. This is an 
    /// abstract class.
    /// </summary>
    public abstract class OfficeButtonControl:IDisposable
        {
        #region Fields
        /// <summary>
        /// Name and tooltip are fixed at construction; Name also serves as the caption used to find
        /// an existing control.
        /// </summary>
        internal readonly string name;
        internal readonly string tooltip;
        internal int index;
        internal bool beginGroup;
        internal MsoControlType buttonType;
        /// <summary>
        /// It says whether the control belongs on the explorer window or on an inspector window.
        /// </summary>
        internal Location buttonLocation;
        #endregion Fields
        //The base class keeps a reference to OfficeAddin class
        // from that reference we have the commandbars on which 
        // we can add buttons
        //OfficeButton objects are kept in the OfficeButtonCollection ButtonList
        protected readonly OfficeAddin officeAddin;

        public OfficeButtonControl(string buttonName, string buttonTooltip, OfficeAddin officeAddin)
            {
            this.name = buttonName;
            this.tooltip = buttonTooltip;
            this.officeAddin = officeAddin;
            }

        public string Name
            {
            get { return name; }
            }

        public string Tooltip
            {
            get { return tooltip; }
            }

        public Microsoft.Office.Core.MsoControlType ButtonType
            {
            get
                {
                return buttonType;
                }
            set
                {
                buttonType = value;
                }
            }

        public int Index
            {
            get
                {
                return index;
                }
            set
                {
                index = value;
                }
            }

        public bool BeginGroup
            {
            get
                {
                return beginGroup;
                }
            set
                {
                beginGroup = value;
                }
            }

        public Location ButtonLocation
            {
            get
                {
                return buttonLocation;
                }
            set
                {
                buttonLocation = value;
                }
            }

        public enum Location
            {
            Explorer,
            Inspector,
            }

        /// <summary>
        /// Empty here; subclasses override it to drop their command bar object, and they must call
        /// the base version.
        /// </summary>
        public virtual void Dispose()
            {
            }
        }
    }
