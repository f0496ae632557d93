// The start of the project: it plays Outlook's part with the stand-in in stubs/ and drives a small
// sample add-in through OfficeAddinSDK as Outlook would.
using System;
using Extensibility;
using Microsoft.Office.Core;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace OfficeAddinSDK.Example
    {
    /// <summary>
    /// Registers three controls on the explorer's Standard bar and one on each message window's
    /// bar, hooked in as OnStartupComplete and OnNewInspector call the two overrides.
    /// </summary>
    class SampleAddin : OfficeAddin
        {
        public override void InitializeButtons()
            {
            AddButton(new CountingButton(this));
            // AddPopupButton leads to SamplePopup.InitializeButtons, which puts Archive inside the
            // Tools popup, where Main clicks it.
            AddPopupButton(new SamplePopup(this));
            AddComboBox(new SampleComboBox(this));
            }

        public override void InitializeInspectorButtons(Outlook.Inspector inspector)
            {
            // Each inspector has its own Standard bar, so this button is created anew for every
            // window opened.
            AddButton(inspector.CommandBars["Standard"], new SampleButton("Reply Later", this));
            }
        }

    class SampleButton : OfficeButton
        {
        public SampleButton(string name, OfficeAddin officeAddin) : base(name, name + " tooltip", officeAddin)
            {
            }

        public override void OnClick(CommandBarButton cmdBarButton, ref bool cancel)
            {
            Console.WriteLine("Clicked " + Name);
            }
        }

    class CountingButton : SampleButton
        {
        const string KeyName = @"Software\OfficeAddinSDK\Example";

        public CountingButton(OfficeAddin officeAddin) : base("Count", officeAddin)
            {
            }

        public override void OnClick(CommandBarButton cmdBarButton, ref bool cancel)
            {
            // On a first ever run the key is read with the default "0", so the first click stores
            // 1 and the click after reconnecting stores 2. A later run starts from 2 and reaches
            // 4. int.Parse throws if the stored value is not an integer.
            int clicks = int.Parse(OfficeAddin.GetRegistryValue(KeyName, "Clicks", "0")) + 1;
            OfficeAddin.SetRegistryValue(KeyName, "Clicks", clicks.ToString());
            Console.WriteLine("Clicked " + Name + ", " + clicks + " clicks in all runs");
            }

        /// <summary>
        /// Runs for every explorer selection change while the button is in the add-in's buttonList.
        /// It is the only override here that prints.
        /// </summary>
        public override void OnSelectionChange()
            {
            Console.WriteLine("The selection changed");
            }
        }

    class SamplePopup : OfficePopupButton
        {
        public SamplePopup(OfficeAddin officeAddin) : base("Tools", "Sample tools", officeAddin)
            {
            }

        public override void InitializeButtons()
            {
            officeAddin.AddButton(this, new SampleButton("Archive", officeAddin));
            }
        }

    class SampleComboBox : OfficeComboBox
        {
        public SampleComboBox(OfficeAddin officeAddin) : base("Priority", "Pick a priority", MsoComboStyle.msoComboNormal, officeAddin)
            {
            }

        public override void InitializeMenuItems()
            {
            // The items take positions 1 to 3 in this order, which Main's ListIndex refers to.
            AddMenuItem("Low");
            AddMenuItem("Normal");
            AddMenuItem("High");
            }

        public override void OnChanged(CommandBarComboBox comboBox)
            {
            Console.WriteLine("Picked " + comboBox.Text);
            }
        }

    static class Program
        {
        static void Main()
            {
            Array custom = new object[0];
            Outlook.Application outlook = new Outlook.Application();
            CommandBar standard = outlook.ActiveExplorer().CommandBars["Standard"];
            SampleAddin addin = new SampleAddin();

            // Connecting with ext_cm_Startup defers the buttons to OnStartupComplete, which also
            // hooks SelectionChange and NewInspector.
            addin.OnConnection(outlook, ext_ConnectMode.ext_cm_Startup, new COMAddIn(), ref custom);
            addin.OnStartupComplete(ref custom);
            WriteBar(standard);
            Click(standard.Controls, "Count");
            Click(((CommandBarPopup) standard.Controls["Tools"]).Controls, "Archive");
            CommandBarComboBox priority = (CommandBarComboBox) standard.Controls["Priority"];
            // ListIndex 2 picks "Normal". Setting it raises nothing until Execute fires Change,
            // which runs OnChanged.
            priority.ListIndex = 2;
            priority.Execute();
            // Raises SelectionChange, which reaches each button's OnSelectionChange through the
            // add-in.
            outlook.ActiveExplorer().AddToSelection("a message");

            // Adding the window raises NewInspector, so InitializeInspectorButtons puts Reply
            // Later on this window's bar before it is clicked.
            Outlook.Inspector inspector = outlook.Inspectors.Add("a message");
            Click(inspector.CommandBars["Standard"].Controls, "Reply Later");
            // Closing raises the close event that OnNewInspector hooked, so the add-in drops this
            // window.
            inspector.Close(Outlook.OlInspectorClose.olDiscard);

            Console.WriteLine("The user turns the add-in off and on again");
            // The tests show that disconnecting empties the add-in's list and unhooks the events
            // while the controls stay on the bar. Reconnecting after startup initializes at once,
            // finds the controls by caption and reuses them, so WriteBar still lists three.
            addin.OnDisconnection(ext_DisconnectMode.ext_dm_UserClosed, ref custom);
            addin.OnConnection(outlook, ext_ConnectMode.ext_cm_AfterStartup, new COMAddIn(), ref custom);
            WriteBar(standard);
            // Only the new wrapper's handler is hooked now, so this click counts once.
            Click(standard.Controls, "Count");

            // OnBeginShutdown unhooks events and disposes the wrappers before the final
            // disconnection.
            addin.OnBeginShutdown(ref custom);
            addin.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
            }

        /// <summary>
        /// The caption lookup throws ArgumentException when no control matches, and the cast throws
        /// if the control is not a button.
        /// </summary>
        static void Click(CommandBarControls controls, string caption)
            {
            ((CommandBarButton) controls[caption]).Execute();
            }

        static void WriteBar(CommandBar bar)
            {
            Console.Write("Standard bar:");
            // Controls are 1-based, so the loop runs from 1 through Count inclusive.
            for (int position = 1; position <= bar.Controls.Count; position++)
                {
                Console.Write(" [" + bar.Controls[position].Caption + "]");
                }
            Console.WriteLine();
            }
        }
    }
