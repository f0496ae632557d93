using System;
using System.Collections.Specialized;
using Microsoft.Office.Core;

namespace OfficeAddinSDK
	{
    /// <summary>
    /// This class is combobox control, generat visuals like any other comboboxes.
    /// </summary>
    public class OfficeComboBox:OfficeButtonControl
        {
        #region Fields
        private MsoComboStyle comboStyle;
        private CommandBarComboBox commandBarComboBox;
        /// <summary>
        /// A mirror of the combo box items in the same order; position i here is item i+1 in the
        /// box.
        /// </summary>
        private StringCollection menuItems=new StringCollection();
        #endregion Fields

        public OfficeComboBox(string buttonName, 
                        string buttonTooltip,MsoComboStyle msoComboStyle,
                        OfficeAddin officeAddin):base(buttonName,buttonTooltip,officeAddin)
            {
            this.ComboStyle=msoComboStyle;
            this.ButtonType=MsoControlType.msoControlComboBox;
            }

        #region Properties
        public MsoComboStyle ComboStyle
            {
            get
                {
                return this.comboStyle;
                }
            set
                {
                this.comboStyle=value;
                }
            }

        public StringCollection MenuItems
            {
            get
                {
                return menuItems;
                }
            }

        public CommandBarComboBox CommandBarComboBox
            {
            get
                {
                return commandBarComboBox;
                }
            set
                {
                commandBarComboBox=value;
                }
            }
        #endregion Properties

        /// <summary>
        /// This method will be called when the menu items are clicked.
        /// This defines the action to be take when this combobox is changed.
        /// </summary>
        /// <param name="comboBox">Reference to CommandBarComboBox object
        ///								which is being changed.</param>
        public virtual void OnChanged(CommandBarComboBox comboBox)
            {
            }

        /// <summary>
        /// This function should be implemented in the derived classes
        /// When the menu items need to be initialized.
        /// </summary>
		public virtual void InitializeMenuItems()
			{
			}

        /// <summary>
        /// Adds menu item to the combobox. It always adds in the begining.
        /// For specific index use AddMenuItem(txt,index)
        /// </summary>
        /// <param name="text">Text of the menu item</param>
        /// <param name="index">Index at which the menu item should be added</param>
        public void AddMenuItem(string text)
            {
            // Position 1 puts the text at the top, so repeated calls list the items newest first.
            AddMenuItem(text,1);
            }

        public void AddMenuItem(string text,int index)
            {
            // Text already present, or an index outside 1..Count+1, throws; e.g. with 3 items the
            // valid range is 1 to 4.
            if(!menuItems.Contains(text) & index>0 & index<=menuItems.Count+1)
                {
                //Add to the collection
                menuItems.Insert(index-1, text);
                //Finally Add it to the ComboBox
                this.CommandBarComboBox.AddItem(text, index );
                }
            else
                {
                // The same message is used when the text is a duplicate.
                throw new ApplicationException("Index is invalid");
                }
            }

        public void RemoveMenuItem(string text)
            {
            // Matching is case-sensitive; an unknown text is ignored without an error.
            int index=menuItems.IndexOf(text);
            if(index!=-1)
                {
                //Remove it from the collection
                menuItems.RemoveAt(index);
                //Remove actual menuItem
                this.CommandBarComboBox.RemoveItem(index+1);
                }
            }

        public override void Dispose()
            {
            // Only the reference is cleared; the control stays on the bar.
            commandBarComboBox=null;
            base.Dispose ();
            }
        }
    }
