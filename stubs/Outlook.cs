// Stands in for Outlook (Microsoft.Office.Interop.Outlook), which cannot be had here: one explorer
// and the message windows (inspectors) that Inspectors.Add opens, each with its own command bars,
// raising their events as Outlook does.
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Outlook
    {
    public enum OlInspectorClose
        {
        olDiscard = 1,
        }

    public delegate void ExplorerEvents_10_SelectionChangeEventHandler();

    public delegate void InspectorsEvents_NewInspectorEventHandler(Inspector Inspector);

    public delegate void InspectorEvents_10_CloseEventHandler();

    public class Application
        {
        private readonly Explorer explorer = new Explorer();

        public Explorer ActiveExplorer()
            {
            return explorer;
            }

        public Inspectors Inspectors { get; } = new Inspectors();
        }

    public class Explorer
        {
        public CommandBars CommandBars { get; } = new CommandBars();

        public event ExplorerEvents_10_SelectionChangeEventHandler SelectionChange;

        public void AddToSelection(object Item)
            {
            if (SelectionChange != null)
                SelectionChange();
            }
        }

    public class Inspectors
        {
        public event InspectorsEvents_NewInspectorEventHandler NewInspector;

        /// <summary>
        /// Opens a new message window on the item.
        /// </summary>
        public Inspector Add(object Item)
            {
            Inspector inspector = new Inspector();
            if (NewInspector != null)
                NewInspector(inspector);
            return inspector;
            }
        }

    public interface InspectorEvents_10_Event
        {
        event InspectorEvents_10_CloseEventHandler Close;
        }

    /// <summary>
    /// The Close event is reached through InspectorEvents_10_Event, as the Close method hides it.
    /// </summary>
    public class Inspector : InspectorEvents_10_Event
        {
        private InspectorEvents_10_CloseEventHandler close;

        public CommandBars CommandBars { get; } = new CommandBars();

        event InspectorEvents_10_CloseEventHandler InspectorEvents_10_Event.Close
            {
            add { close += value; }
            remove { close -= value; }
            }

        public void Close(OlInspectorClose SaveMode)
            {
            if (close != null)
                close();
            }
        }
    }
