// Stands in for Office's command bars (office.dll, Microsoft.Office.Core), which cannot be had here.
// Bars, controls and combo box items are kept in memory, and Execute() does what a user's click or
// pick does: it raises the control's event as Office does.
using System;
using System.Collections.Generic;

namespace Microsoft.Office.Core
    {
    public enum MsoControlType
        {
        msoControlButton = 1,
        msoControlComboBox = 4,
        msoControlPopup = 10,
        msoControlButtonPopup = 12,
        }

    public enum MsoButtonStyle
        {
        msoButtonIconAndCaption = 3,
        }

    public enum MsoComboStyle
        {
        msoComboNormal = 0,
        msoComboLabel = 1,
        }

    public delegate void _CommandBarButtonEvents_ClickEventHandler(CommandBarButton Ctrl, ref bool CancelDefault);

    public delegate void _CommandBarComboBoxEvents_ChangeEventHandler(CommandBarComboBox Ctrl);

    public class COMAddIn
        {
        }

    /// <summary>
    /// The bars of one window: each window has a "Standard" bar, and asking for another throws.
    /// </summary>
    public class CommandBars
        {
        private readonly CommandBar standard = new CommandBar();

        public CommandBar this[object Index]
            {
            get
                {
                if (!"Standard".Equals(Index))
                    throw new ArgumentException("There is no command bar " + Index);
                return standard;
                }
            }
        }

    public class CommandBar
        {
        public CommandBarControls Controls { get; } = new CommandBarControls();
        }

    public class CommandBarControls
        {
        private readonly List<CommandBarControl> controls = new List<CommandBarControl>();

        /// <summary>
        /// A control by its 1-based position or by its caption; throws when there is none.
        /// </summary>
        public CommandBarControl this[object Index]
            {
            get
                {
                if (Index is int)
                    return controls[(int) Index - 1];
                CommandBarControl found = controls.Find(control => control.Caption == (string) Index);
                if (found == null)
                    throw new ArgumentException("No control has the caption " + Index);
                return found;
                }
            }

        public int Count
            {
            get { return controls.Count; }
            }

        public CommandBarControl Add(object Type, object Id, object Parameter, object Before, object Temporary)
            {
            CommandBarControl control;
            switch ((MsoControlType) Type)
                {
                case MsoControlType.msoControlButton:
                    control = new CommandBarButton();
                    break;
                case MsoControlType.msoControlPopup:
                    control = new CommandBarPopup();
                    break;
                case MsoControlType.msoControlComboBox:
                    control = new CommandBarComboBox();
                    break;
                default:
                    throw new ArgumentException("A control of type " + Type + " cannot be added");
                }
            if (Before is int)
                controls.Insert((int) Before - 1, control);
            else
                controls.Add(control);
            return control;
            }
        }

    public class CommandBarControl
        {
        public string Caption { get; set; }
        public string TooltipText { get; set; }
        public string Tag { get; set; }
        public bool BeginGroup { get; set; }
        }

    public class CommandBarButton : CommandBarControl
        {
        public MsoButtonStyle Style { get; set; }
        public int FaceId { get; set; }
        public stdole.IPictureDisp Picture { get; set; }

        public event _CommandBarButtonEvents_ClickEventHandler Click;

        /// <summary>
        /// Does what a user's click does.
        /// </summary>
        public void Execute()
            {
            bool cancelDefault = false;
            if (Click != null)
                Click(this, ref cancelDefault);
            }
        }

    public class CommandBarPopup : CommandBarControl
        {
        public CommandBarControls Controls { get; } = new CommandBarControls();
        }

    public class CommandBarComboBox : CommandBarControl
        {
        private readonly List<string> items = new List<string>();

        public MsoComboStyle Style { get; set; }
        public string Text { get; set; }

        public event _CommandBarComboBoxEvents_ChangeEventHandler Change;

        /// <summary>
        /// Inserts the text at the 1-based position Index, or appends it when Index is missing.
        /// </summary>
        public void AddItem(string Text, object Index)
            {
            if (Index is int)
                items.Insert((int) Index - 1, Text);
            else
                items.Add(Text);
            }

        public void RemoveItem(int Index)
            {
            items.RemoveAt(Index - 1);
            }

        public void Clear()
            {
            items.Clear();
            Text = null;
            }

        public int ListCount
            {
            get { return items.Count; }
            }

        public string get_List(int Index)
            {
            return items[Index - 1];
            }

        /// <summary>
        /// The 1-based position of the picked item; setting it picks that item.
        /// </summary>
        public int ListIndex
            {
            get { return items.IndexOf(Text) + 1; }
            set { Text = items[value - 1]; }
            }

        /// <summary>
        /// Does what a user's pick does once ListIndex or Text is set.
        /// </summary>
        public void Execute()
            {
            if (Change != null)
                Change(this);
            }
        }
    }
