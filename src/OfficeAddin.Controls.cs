/*
 * Builds the add-in's command bar controls and keeps its event hooks in step with them.
 * InitializeButtons, run from OnStartupComplete, reaches InternalAddButton or AddComboBox through
 * the Add calls. Those reuse a control already on the bar with the same caption, or create one,
 * then hook its Click or Change event to the wrapper and record the wrapper in buttonList.
 * OnStartupComplete also hooks explorer selection changes, which fan out to the OfficeButtons in
 * buttonList, and new inspectors, which each get their own buttons. OnBeginShutdown removes the
 * SelectionChange, NewInspector, Click and Change hooks, disposes the wrappers and empties
 * buttonList, so reconnecting hooks each event once.
 */
using System;
using System.Drawing;
using System.Reflection;
using Outlook = Microsoft.Office.Interop.Outlook;
//Office core Interface
using Office = Microsoft.Office.Core;


namespace OfficeAddinSDK
    {
    /// <summary>
    /// This part hooks Outlook's events and creates the command bar controls of the add-in.
    /// </summary>
	public partial class OfficeAddin
        {
        /// <summary>
        /// The tests show that OnConnection with ext_cm_Startup leaves InitializeButtons to this
        /// call, while ext_cm_AfterStartup initializes at once.
        /// </summary>
        public void OnStartupComplete(ref System.Array custom)
            {
            //Initialize all the buttons, we are implementing this method 
            //from our Addin class
            InitializeButtons();
            this.ApplicationExplorer.SelectionChange += new Outlook.ExplorerEvents_10_SelectionChangeEventHandler(OnExplorerSelectionChange);
            this.ApplicationInspectors.NewInspector += new Outlook.InspectorsEvents_NewInspectorEventHandler(OnNewInspector);
            }

        public void OnBeginShutdown(ref System.Array custom)
            {
            // Everything hooked in OnStartupComplete and the Add methods is unhooked, so that an
            // add-in turned on again hooks each event once.
            this.ApplicationExplorer.SelectionChange -= new Outlook.ExplorerEvents_10_SelectionChangeEventHandler(OnExplorerSelectionChange);
            this.ApplicationInspectors.NewInspector -= new Outlook.InspectorsEvents_NewInspectorEventHandler(OnNewInspector);
            // Each removal passes a delegate equal to the one added, with the same method and
            // target, so it matches. Without this, a control reused after reconnecting would also
            // call the old wrapper.
            foreach (OfficeButtonControl control in this.buttonList)
                {
                OfficeButton button = control as OfficeButton;
                // A wrapper whose control was never set has nothing to unhook and is skipped.
                if (button != null && button.CommandBarButton != null)
                    {
                    button.CommandBarButton.Click -= new Office._CommandBarButtonEvents_ClickEventHandler(button.OnClick);
                    }
                OfficeComboBox combobox = control as OfficeComboBox;
                if (combobox != null && combobox.CommandBarComboBox != null)
                    {
                    combobox.CommandBarComboBox.Change -= new Office._CommandBarComboBoxEvents_ChangeEventHandler(combobox.OnChanged);
                    }
                control.Dispose();
                }
            // An empty list lets the next InitializeButtons fill it again without duplicates.
            this.buttonList.Clear();
            }

        private void OnExplorerSelectionChange()
            {
            // Combo boxes and other entries that are not OfficeButtons are skipped, and buttons
            // are reached in the order they were added.
            foreach (OfficeButtonControl control in this.buttonList)
                {
                OfficeButton button = control as OfficeButton;
                if (button != null)
                    {
                    button.OnSelectionChange();
                    }
                }
            }

        private void OnNewInspector(Outlook.Inspector newInspector)
            {
            // The inspector field holds only the latest window, while inspectorCollection keeps
            // every open one until OnInspectorClose removes it.
            this.inspector = newInspector;
            inspectorCollection.Add(newInspector);
            // The Close method hides the Close event, so the event is reached through its interface.
            ((Outlook.InspectorEvents_10_Event) newInspector).Close += delegate { OnInspectorClose(newInspector); };
            // The window has already joined the collection, and its buttons go on that window's
            // own bars.
            InitializeInspectorButtons(newInspector);
            }

        private void InternalAddButton(Office.CommandBar cb, OfficeButton button)
            {
            // Bar and popup overloads both funnel into the controls version, so every button takes
            // one creation path.
            InternalAddButton(cb.Controls, button);
            }

        private void InternalAddButton(Office.CommandBarPopup cmdPop, OfficeButton button)
            {
            InternalAddButton(cmdPop.Controls, button);
            }

        private void InternalAddButton(Office.CommandBarControls controls, OfficeButton button)
            {
            Office.CommandBarButton cmdButton;
            try
                {
                // FindControl returns null instead of throwing. A caption that belongs to a
                // non-button control makes this cast throw, and the catch below wraps that
                // exception.
                cmdButton = (Office.CommandBarButton) FindControl(controls, button.Name);
                if (cmdButton == null)
                    {
                    // An Index above 0 inserts before that 1-based position, so Index 1 puts the
                    // button first even if it is added last. Zero or less passes Missing.Value,
                    // which appends.
                    object before = button.Index > 0 ? (object) button.Index : Missing.Value;
                    cmdButton = (Office.CommandBarButton) controls.Add(button.ButtonType, Missing.Value, Missing.Value, before, true);
                    cmdButton.Caption = button.Name;
                    cmdButton.TooltipText = button.Tooltip;
                    cmdButton.Style = button.ButtonStyle;
                    cmdButton.BeginGroup = button.BeginGroup;
                    // Every created control gets a fresh Guid, so no two of them share a tag.
                    cmdButton.Tag = Guid.NewGuid().ToString();
                    if (button.BitmapName != null)
                        {
                        // The bitmap is embedded in the add-in's own assembly.
                        Image image = new Bitmap(this.GetType().Assembly.GetManifestResourceStream(button.BitmapName));
                        cmdButton.Picture = OfficePictureConverter.GetIPictureDispFromPicture(image);
                        }
                    else
                        {
                        cmdButton.FaceId = button.FaceId;
                        }
                    }
                }
            catch (Exception e)
                {
                // Any failure, such as a control type the bar refuses, an unloadable resource or a
                // failed picture conversion, surfaces as OfficeButtonCreateException naming the
                // button, with the original exception as InnerException.
                throw new OfficeButtonCreateException("The button " + button.Name + " could not be created.", e);
                }
            // The hook is added for a reused control too, which is why OnBeginShutdown must remove
            // it.
            cmdButton.Click += new Office._CommandBarButtonEvents_ClickEventHandler(button.OnClick);
            button.CommandBarButton = cmdButton;
            // The wrapper is recorded only after success, so a failed button gets no selection
            // changes and no unhooking.
            buttonList.Add(button);
            }

        protected void AddComboBox(Office.CommandBar cb, OfficeComboBox combobox)
            {
            Office.CommandBarComboBox cmdCombo;
            try
                {
                cmdCombo = (Office.CommandBarComboBox) FindControl(cb.Controls, combobox.Name);
                if (cmdCombo == null)
                    {
                    // No Before is passed, so a new combo box is always appended.
                    cmdCombo = (Office.CommandBarComboBox) cb.Controls.Add(combobox.ButtonType, Missing.Value, Missing.Value, Missing.Value, true);
                    cmdCombo.Style = combobox.ComboStyle;
                    cmdCombo.Caption = combobox.Name;
                    cmdCombo.TooltipText = combobox.Tooltip;
                    cmdCombo.BeginGroup = combobox.BeginGroup;
                    cmdCombo.Tag = Guid.NewGuid().ToString();
                    }
                else
                    {
                    // InitializeMenuItems fills it again, so the box and its mirror start empty.
                    cmdCombo.Clear();
                    combobox.MenuItems.Clear();
                    }
                }
            catch (Exception e)
                {
                throw new OfficeButtonCreateException("The combo box " + combobox.Name + " could not be created.", e);
                }
            combobox.CommandBarComboBox = cmdCombo;
            // CommandBarComboBox is set first so the items added here reach the box; the tests
            // expect two items after two AddMenuItem calls.
            combobox.InitializeMenuItems();
            // The hook is added after filling the box.
            cmdCombo.Change += new Office._CommandBarComboBoxEvents_ChangeEventHandler(combobox.OnChanged);
            buttonList.Add(combobox);
            }

        /// <summary>
        /// The control with that caption, or null: the indexer throws when there is none.
        /// </summary>
        private static Office.CommandBarControl FindControl(Office.CommandBarControls controls, string caption)
            {
            try
                {
                // Any exception from the indexer counts as not found.
                return controls[caption];
                }
            catch
                {
                return null;
                }
            }
        }
    }
