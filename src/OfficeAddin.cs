using System;
using System.Reflection;
using System.Windows.Forms;
using System.Collections;
using Microsoft.Win32;
using System.Security.Permissions;
using Outlook = Microsoft.Office.Interop.Outlook;
//Office core Interface
using Office = Microsoft.Office.Core;
using Extensibility;


namespace OfficeAddinSDK
    {
    /// <summary>
    /// The class is derived from IDTExtensibility2(COM interface) 
    /// which defines methods to handle Connection,Disconnection and updating Addin
    /// When from Addin Manager dialog box user selects Addin this class is 
    /// instantiated and methods are called.
    /// </summary>
	public partial class OfficeAddin:IDTExtensibility2
    {
        // Declare variables to hold references to Outlook instances
        public Outlook.Application ApplicationObject;                   
        public Outlook.Explorer ApplicationExplorer;
        public Outlook.Inspectors ApplicationInspectors;
        public Office.COMAddIn AddInInstance;
        private Outlook.Inspector inspector;

		/// <summary>
		/// Each inspector whose buttons have been set up is kept here until it closes.
		/// </summary>
		ArrayList inspectorCollection=new ArrayList();

        private OfficeButtonCollection buttonList;

        public OfficeButtonCollection ButtonList
            {
            get
                {
                return this.buttonList;
                }
            }

        public OfficeAddin()
            {
            // The collection exists from construction on, so subclasses can register controls
            // before Outlook connects.
            this.buttonList = new OfficeButtonCollection();
            }

        public void OnConnection(object application, Extensibility.ext_ConnectMode connectMode, object addInInst, ref System.Array custom)
            {
            // A cast, not "as": a host that is not Outlook fails here with an InvalidCastException
            // before any field below is set.
            this.ApplicationObject = (Outlook.Application) application;
            this.AddInInstance = addInInst as Office.COMAddIn;
            // ActiveExplorer can be null when Outlook starts without a window, and later calls on
            // this field would then fail.
            this.ApplicationExplorer = this.ApplicationObject.ActiveExplorer();
            this.ApplicationInspectors=this.ApplicationObject.Inspectors;
            //Initialize all the buttons, we are implementing this method 
            //from our Addin class
            if (connectMode != Extensibility.ext_ConnectMode.ext_cm_Startup)
                {            
                OnStartupComplete(ref custom);
                }
            }

        public virtual void InitializeButtons()
            {
            }

        public virtual void InitializeInspectorButtons(Outlook.Inspector inspector)
            {
            }

        /// <summary>
        /// To add a buttonControl, it adds to the buttonList field as well.
        /// </summary>
        /// <param name="button">button to be added</param>

        protected void AddButton(OfficeButton button)
            {
            //Get the Command Bars
            Office.CommandBars cmdBars = this.ApplicationObject.ActiveExplorer().CommandBars;

            //We are trying to add the Button to standard 
            //toolbar
            Office.CommandBar foundToolBar = cmdBars["Standard"];
            // Every overload reaches the same helper, so a button lands on any command bar by the
            // same rules.
            this.AddButton(foundToolBar, button);
            }

        protected void AddButton(Office.CommandBar cb, OfficeButton button)
            {
            //Now with the button and the commandbar we can use the inner helper function
            //to create the control
            InternalAddButton(cb, button);
            }

        public void AddButton(OfficePopupButton popUpbutton, OfficeButton button)
            {
            //Get the commandbarpopup object that we added to the OfficeButton object
            //when the InitializeButtons method was called
            // This is null until AddPopupButton has created the popup, so the popup must be added
            // before its sub-buttons.
            InternalAddButton(popUpbutton.CommandBarPopup, button);
            }

        public void AddPopupButton(OfficePopupButton popUp)
            {
            //Get the Command Bars
            Office.CommandBars cmdBars = this.ApplicationObject.ActiveExplorer().CommandBars;

            //We are trying to add the Button to standard 
            //toolbar
            Office.CommandBar foundToolbar = cmdBars["Standard"];
            this.AddPopupButton(foundToolbar, popUp);
            }

        public void AddPopupButton(Office.CommandBar cb, OfficePopupButton popUp)
            {
            // Lookup by caption: the indexer throws when no control has that name, and the catch
            // below treats that as "create it".
            Office.CommandBarPopup objPop = null;
            //try to find if we have a button of that name
            //Try to catch the exception
            object objMissing = Missing.Value;
            try
                {
                // When the popup already exists, it is taken over: below, its object is stored on
                // popUp, its sub-buttons are initialized and it is registered, as for a new one.
                objPop = (Office.CommandBarPopup) cb.Controls[popUp.Name];
                }
            catch
                {
                // The last argument, true, makes the control temporary, so Office drops it when
                // the host closes and it is rebuilt on each start.
                objPop = (Office.CommandBarPopup) cb.Controls.Add(Office.MsoControlType.msoControlPopup, objMissing, objMissing,
                                                                  objMissing, true);
                objPop.Caption = popUp.Name;
                objPop.TooltipText = popUp.Tooltip;
                // A fresh Guid as the tag gives this control a value no other control shares.
                objPop.Tag = Guid.NewGuid().ToString();
                }

            //Now that we have the popup, we need to keep track of the object
            //We'll add that to our object
            popUp.CommandBarPopup = objPop;

            //once we have the CommandBarPopup object we can initialize the buttons
            //A call is made to our base class method, right now it does nothing but 
            //this is a good place to initialize the subbuttons which will get added
            //to the popup
            popUp.InitializeButtons();

            // It is registered only after its sub-buttons exist, so the list never holds a
            // popup without its CommandBarPopup.
            buttonList.Add(popUp);
            }

        protected void AddComboBox(OfficeComboBox combobox)
            {
            //Get the Command Bars
            Office.CommandBars cmdBars = this.ApplicationObject.ActiveExplorer().CommandBars;

            //We are trying to add the Button to standard 
            //toolbar
            Office.CommandBar foundToolBar = cmdBars["Standard"];
            this.AddComboBox(foundToolBar, combobox);
            }

        public static string GetRegistryValue(string keyName,string key,string defaultValue)
            {
            // Obtain the registry key
            RegistryKey theKey;
            // OpenSubKey opens read-only and returns null when the key is missing.
            theKey = Registry.CurrentUser.OpenSubKey(keyName);
            string buffer = "";

            // Test for key
            if (theKey != null)
                {
                // Get the value
                buffer = theKey.GetValue(key,defaultValue).ToString();
                theKey.Close();
                }
            else
                {
                // Doesn't exist; so create it
                OfficeAddin.SetRegistryValue(keyName,key,defaultValue);
                // Return the default value
                return defaultValue;
                }
            return buffer;
            }

        public static void SetRegistryValue(string keyName,string key, string value)
            {
            // Obtain the registry key
            RegistryKey theKey;
            // CreateSubKey opens the key or creates it with its parents, and opens it writable, so
            // SetValue can write to it.
            theKey = Registry.CurrentUser.CreateSubKey(keyName);
            // The value is always stored as a string (REG_SZ), and reads give back text.
            theKey.SetValue(key,value);
            theKey.Close();
            }

        public void OnDisconnection(Extensibility.ext_DisconnectMode disconnectMode, ref System.Array custom)
            {
            // On host shutdown the host raises OnBeginShutdown itself, so it is called here only
            // for other unloads, such as the user turning the add-in off.
            if (disconnectMode != Extensibility.ext_DisconnectMode.ext_dm_HostShutdown)
                {
                OnBeginShutdown(ref custom);
                }
            // The application reference is dropped last, after the shutdown handling, which may
            // still use it.
            this.ApplicationObject = null;
            }

        public void OnAddInsUpdate(ref System.Array custom)
            {
            }

		
		private void OnInspectorClose(Outlook.Inspector closedInspector)
			{
			inspectorCollection.Remove(closedInspector);
			}
        }
    }
