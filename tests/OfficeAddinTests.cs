/*
 * Drives OfficeAddin through the in-memory Outlook and Office objects and checks what lands on the
 * command bars and which handlers run. xUnit gives each test a fresh instance, hence a fresh
 * Outlook.Application, so bars start empty. Connect builds a TestAddin whose callback runs from
 * InitializeButtons and connects it after startup, which initializes at once. TestAddin
 * republishes the protected AddButton and AddComboBox for those callbacks, and the Test controls
 * count clicks, selection changes and picks. The registry test writes under a random key and
 * deletes its parent tree afterwards.
 */
using System;
using System.Collections;
using System.Reflection;
using Extensibility;
using Microsoft.Office.Core;
using Microsoft.Win32;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace OfficeAddinSDK.Tests
    {
    class TestAddin : OfficeAddin
        {
        /// <summary>
        /// Counts InitializeButtons calls, so a test can tell whether and how often they ran.
        /// </summary>
        public int Initialized;
        /// <summary>
        /// Does nothing by default; Connect replaces it with the test's callback.
        /// </summary>
        public Action<TestAddin> Buttons = addin => { };

        public override void InitializeButtons()
            {
            Initialized++;
            Buttons(this);
            }

        public override void InitializeInspectorButtons(Outlook.Inspector inspector)
            {
            // base is needed because the AddButton below hides the inherited overloads with new.
            base.AddButton(inspector.CommandBars["Standard"], new TestButton("Inspector", this));
            }

        /// <summary>
        /// new hides the protected base method with a public one the callbacks can reach.
        /// </summary>
        public new void AddButton(OfficeButton button)
            {
            base.AddButton(button);
            }

        public new void AddComboBox(OfficeComboBox combobox)
            {
            base.AddComboBox(combobox);
            }
        }

    class TestButton : OfficeButton
        {
        public int Clicks, Selections;

        public TestButton(string name, OfficeAddin officeAddin) : base(name, name + " tip", officeAddin)
            {
            }

        public override void OnClick(CommandBarButton cmdBarButton, ref bool cancel)
            {
            Clicks++;
            }

        public override void OnSelectionChange()
            {
            Selections++;
            }
        }

    class TestPopup : OfficePopupButton
        {
        /// <summary>
        /// Set only when the popup's InitializeButtons runs, so it is null until the popup is
        /// added.
        /// </summary>
        public TestButton Sub;

        public TestPopup(OfficeAddin officeAddin) : base("Popup", "Popup tip", officeAddin)
            {
            }

        public override void InitializeButtons()
            {
            Sub = new TestButton("Sub", officeAddin);
            officeAddin.AddButton(this, Sub);
            }
        }

    class TestComboBox : OfficeComboBox
        {
        public string Picked;

        /// <summary>
        /// msoComboLabel differs from the default, so a test can see the style being copied.
        /// </summary>
        public TestComboBox(OfficeAddin officeAddin) : base("Combo", "Combo tip", MsoComboStyle.msoComboLabel, officeAddin)
            {
            }

        public override void InitializeMenuItems()
            {
            AddMenuItem("a");
            AddMenuItem("b");
            }

        public override void OnChanged(CommandBarComboBox comboBox)
            {
            Picked = comboBox.Text;
            }
        }

    public class OfficeAddinTests
        {
        readonly Outlook.Application outlook = new Outlook.Application();
        Array custom = new object[0];

        CommandBar Standard
            {
            get { return outlook.ActiveExplorer().CommandBars["Standard"]; }
            }

        TestAddin Connect(Action<TestAddin> buttons)
            {
            TestAddin addin = new TestAddin { Buttons = buttons };
            // After startup the add-in initializes its buttons during this call, with no
            // OnStartupComplete needed.
            addin.OnConnection(outlook, ext_ConnectMode.ext_cm_AfterStartup, new COMAddIn(), ref custom);
            return addin;
            }

        [Fact]
        public void StartupRunsInitializeButtonsOnceAfterStartupCompleteOrAtOnceAfterStartup()
            {
            TestAddin atStartup = new TestAddin();
            atStartup.OnConnection(outlook, ext_ConnectMode.ext_cm_Startup, new COMAddIn(), ref custom);
            // Under ext_cm_Startup nothing is built until OnStartupComplete runs.
            Assert.Equal(0, atStartup.Initialized);
            atStartup.OnStartupComplete(ref custom);
            Assert.Equal(1, atStartup.Initialized);
            Assert.Equal(1, Connect(addin => { }).Initialized);
            }

        [Fact]
        public void AddButtonPutsAClickableButtonOnTheStandardBarAndTakesOverItsCaption()
            {
            TestButton first = new TestButton("First", null), second = new TestButton("Second", null);
            // Index 1 puts Second before First though it is added later, so Controls[1] is Second
            // and Controls[2] is First.
            second.Index = 1;
            second.BeginGroup = true;
            second.FaceId = 42;
            TestAddin addin = Connect(a => { a.AddButton(first); a.AddButton(second); });
            CommandBarButton control = (CommandBarButton) Standard.Controls[1];
            Assert.Same(second.CommandBarButton, control);
            Assert.Equal(new object[] { "Second", "Second tip", MsoButtonStyle.msoButtonIconAndCaption, 42, true },
                         new object[] { control.Caption, control.TooltipText, control.Style, control.FaceId, control.BeginGroup });
            // Each created control gets its own Guid tag.
            Assert.NotEqual(control.Tag, ((CommandBarButton) Standard.Controls[2]).Tag);
            control.Execute();
            Assert.Equal(1, second.Clicks);
            Assert.True(addin.ButtonList.Contains(second));

            TestButton again = new TestButton("Second", addin);
            // The caption matches an existing control, so it is reused and the bar keeps two
            // controls.
            addin.AddButton(again);
            Assert.Equal(2, Standard.Controls.Count);
            Assert.Same(control, again.CommandBarButton);
            }

        [Fact]
        public void BitmapNameGoesThroughThePictureConverterWhichMonoLacks()
            {
            TestButton button = new TestButton("Picture", null) { BitmapName = "Face.bmp" };
            // The test expects the failure in the bitmap path to arrive wrapped, with a
            // NotImplementedException as its inner exception.
            OfficeButtonCreateException e = Assert.Throws<OfficeButtonCreateException>(() => Connect(a => a.AddButton(button)));
            Assert.IsType<NotImplementedException>(e.InnerException);
            }

        [Fact]
        public void PopupSubButtonsClick()
            {
            TestPopup popup = null;
            // The popup is built inside the callback because it needs the connected addin.
            TestAddin addin = Connect(a => a.AddPopupButton(popup = new TestPopup(a)));
            CommandBarPopup control = (CommandBarPopup) Standard.Controls["Popup"];
            Assert.Same(control, popup.CommandBarPopup);
            Assert.Equal("Popup tip", control.TooltipText);
            ((CommandBarButton) control.Controls["Sub"]).Execute();
            Assert.Equal(1, popup.Sub.Clicks);
            // Both the popup and its sub-button are recorded in ButtonList.
            Assert.True(addin.ButtonList.Contains(popup) && addin.ButtonList.Contains(popup.Sub));
            }

        [Fact]
        public void ComboBoxIsFilledAndPickingRunsOnChanged()
            {
            TestComboBox combo = null;
            TestAddin addin = Connect(a => a.AddComboBox(combo = new TestComboBox(a)));
            CommandBarComboBox control = (CommandBarComboBox) Standard.Controls["Combo"];
            Assert.Same(control, combo.CommandBarComboBox);
            Assert.Equal(MsoComboStyle.msoComboLabel, control.Style);
            Assert.Equal(2, control.ListCount);
            control.ListIndex = 2;
            // Setting ListIndex alone raises nothing; Execute raises Change, which runs OnChanged.
            control.Execute();
            Assert.Equal("a", combo.Picked);
            Assert.True(addin.ButtonList.Contains(combo));
            }

        [Fact]
        public void MenuItemsStayInStepWithTheBox()
            {
            TestComboBox combo = null;
            Connect(a => a.AddComboBox(combo = new TestComboBox(a)));
            // Position 3 on a two-item box appends the item.
            combo.AddMenuItem("c", 3);
            combo.RemoveMenuItem("b");
            CommandBarComboBox control = combo.CommandBarComboBox;
            Assert.Equal(new[] { "a", "c" }, new[] { control.get_List(1), control.get_List(2) });
            Assert.Equal(new[] { "a", "c" }, new[] { combo.MenuItems[0], combo.MenuItems[1] });
            // With two items, position 4 lies beyond the end and is refused.
            Assert.Throws<ApplicationException>(() => combo.AddMenuItem("d", 4));
            // A duplicate text is refused.
            Assert.Throws<ApplicationException>(() => combo.AddMenuItem("a", 1));
            // Neither refused item reached the box.
            Assert.Equal(2, control.ListCount);
            }

        [Fact]
        public void SelectionChangeReachesEveryButton()
            {
            TestButton one = new TestButton("One", null), two = new TestButton("Two", null);
            Connect(a => { a.AddButton(one); a.AddButton(two); });
            // One selection change reaches both buttons.
            outlook.ActiveExplorer().AddToSelection("item");
            Assert.Equal(new[] { 1, 1 }, new[] { one.Selections, two.Selections });
            }

        [Fact]
        public void InspectorButtonsClickAndClosingOneInspectorDropsOnlyThatOne()
            {
            TestAddin addin = Connect(a => { });
            // Both windows open after Connect hooked NewInspector, so each gets its own Inspector
            // button.
            Outlook.Inspector first = outlook.Inspectors.Add("first"), second = outlook.Inspectors.Add("second");
            ((CommandBarButton) second.CommandBars["Standard"].Controls["Inspector"]).Execute();
            // ButtonList starts empty here, so entry 0 is the first window's button and entry 1
            // the second's.
            Assert.Equal(1, ((TestButton) addin.ButtonList[1]).Clicks);
            first.Close(Outlook.OlInspectorClose.olDiscard);
            // inspectorCollection is private, so it is read through reflection.
            ArrayList kept = (ArrayList) typeof(OfficeAddin).GetField("inspectorCollection", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(addin);
            Assert.Equal(new object[] { second }, kept.ToArray());
            }

        [Fact]
        public void RegistryValueIsCreatedWithTheDefaultThenStored()
            {
            // A Guid in the key keeps runs from sharing values.
            string keyName = @"Software\OfficeAddinSDK.Tests\" + Guid.NewGuid();
            try
                {
                Assert.Equal("default", OfficeAddin.GetRegistryValue(keyName, "Name", "default"));
                // The first call stored "default", so a different default no longer matters.
                Assert.Equal("default", OfficeAddin.GetRegistryValue(keyName, "Name", "other"));
                OfficeAddin.SetRegistryValue(keyName, "Name", "stored");
                Assert.Equal("stored", OfficeAddin.GetRegistryValue(keyName, "Name", "other"));
                }
            finally
                {
                // Removes the whole test tree, including this run's key.
                Registry.CurrentUser.DeleteSubKeyTree(@"Software\OfficeAddinSDK.Tests");
                }
            }

        [Fact]
        public void TurnedOffAndOnAgainNoControlIsDoubledAndAClickRunsOnce()
            {
            TestButton button = null;
            TestPopup popup = null;
            Action<TestAddin> buttons = a =>
                {
                a.AddButton(button = new TestButton("Button", a));
                a.AddPopupButton(popup = new TestPopup(a));
                a.AddComboBox(new TestComboBox(a));
                };
            TestAddin addin = Connect(buttons);
            TestButton oldButton = button;
            addin.OnDisconnection(ext_DisconnectMode.ext_dm_UserClosed, ref custom);
            // Disconnecting empties the list and clears the button's control.
            Assert.Empty(addin.ButtonList);
            Assert.Null(oldButton.CommandBarButton);
            outlook.ActiveExplorer().AddToSelection("item");
            // The old button no longer hears selection changes.
            Assert.Equal(0, oldButton.Selections);

            addin.OnConnection(outlook, ext_ConnectMode.ext_cm_AfterStartup, new COMAddIn(), ref custom);
            CommandBarPopup control = (CommandBarPopup) Standard.Controls["Popup"];
            // Three controls, one sub-button and two items show that the controls were reused
            // rather than doubled and that the combo box was refilled after being cleared.
            Assert.Equal(new[] { 3, 1, 2 }, new[] { Standard.Controls.Count, control.Controls.Count, ((CommandBarComboBox) Standard.Controls["Combo"]).ListCount });
            button.CommandBarButton.Execute();
            ((CommandBarButton) control.Controls["Sub"]).Execute();
            // The old button gets no click because its handler was removed; the new ones run once
            // each.
            Assert.Equal(new[] { 0, 1, 1 }, new[] { oldButton.Clicks, button.Clicks, popup.Sub.Clicks });
            }

        [Fact]
        public void ButtonCollectionKeepsTypedControlsAndRefusesNullAndAbsentOnes()
            {
            TestButton one = new TestButton("One", null), two = new TestButton("Two", null);
            OfficeButtonCollection list = new OfficeButtonCollection(new OfficeButtonControl[] { one });
            // Inserting at 0 shifts one to index 1.
            list.Insert(0, two);
            Assert.Equal(1, list.IndexOf(one));
            OfficeButtonControl[] copy = new OfficeButtonControl[2];
            list.CopyTo(copy, 0);
            Assert.Equal(new OfficeButtonControl[] { two, one }, copy);
            ArrayList seen = new ArrayList();
            // A collection built from another keeps its order.
            foreach (OfficeButtonControl control in new OfficeButtonCollection(list))
                seen.Add(control);
            Assert.Equal(new object[] { two, one }, seen.ToArray());
            list.Remove(two);
            Assert.False(list.Contains(two));
            // Null is refused with ArgumentNullException, and removing an absent control throws
            // ArgumentException.
            Assert.Throws<ArgumentNullException>(() => list.Add(null));
            Assert.Throws<ArgumentException>(() => list.Remove(two));
            }

        [Fact]
        public void AControlTheBarRefusesThrowsNamingIt()
            {
            // Controls.Add refuses this type, so the ArgumentException arrives wrapped in an
            // exception naming the button.
            TestButton button = new TestButton("Refused", null) { ButtonType = MsoControlType.msoControlButtonPopup };
            OfficeButtonCreateException e = Assert.Throws<OfficeButtonCreateException>(() => Connect(a => a.AddButton(button)));
            Assert.Contains("Refused", e.Message);
            Assert.IsType<ArgumentException>(e.InnerException);
            // AddComboBox also uses ButtonType, so the combo box fails the same way.
            TestComboBox combo = new TestComboBox(null) { ButtonType = MsoControlType.msoControlButtonPopup };
            e = Assert.Throws<OfficeButtonCreateException>(() => Connect(a => a.AddComboBox(combo)));
            Assert.Contains("Combo", e.Message);
            }
        }
    }
