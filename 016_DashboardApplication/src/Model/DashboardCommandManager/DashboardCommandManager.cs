/*
 * Keeps the dashboard designer's undo and redo history as batches of commands. Edits are queued
 * through SetCommand into a shared static list; Execute runs the queued commands that are not yet
 * done and records them as one batch on the undo container, while Push records them without
 * running them. Undo pops the newest batch, undoes it in reverse and moves it to the redo
 * container, and Redo does the opposite. While a transaction is open, queued commands stay pending
 * and undo or redo step one command at a time through tempRedoStack, until EndTransaction stores
 * the rest as one batch. Each container keeps at most ten batches and switches the main window's
 * Undo or Redo menu item on or off as it fills and empties.
 */
using DashboardApplication.DesignerLogManager;
using DashboardApplication.DesignLayout;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Linq;

namespace DashboardApplication.Model.DashboardCommandManager
{
    /// <summary>
    /// DashboardCommandContainer
    /// </summary>
    public class DashboardCommandContainer<T>
    {
        #region Members
        /// <summary>
        /// Member Items.
        /// </summary>
        private List<T> items = new List<T>();
        #endregion

        #region Properties
        /// <summary>
        /// Gets Count.
        /// </summary>
        public int Count { get { return items.Count; } }
        #endregion

        #region Methods
        /// <summary>
        /// Push the Operation into the stack.
        /// </summary>
        /// <param name="item">Item parameter is undo or redo operation</param>
        /// <param name="isUndo">isUndo parameter</param>
        public void Push(T item, bool isUndo)
        {
            // With ten items already stored, the oldest at index 0 is dropped before adding, so
            // Count never passes ten through Push; pushing an eleventh batch leaves ten, the first
            // one gone.
            if (items.Count == 10)
            {
                items.RemoveAt(0);
            }

            items.Add(item);
            // The menu change runs through the application dispatcher, so it happens on the UI
            // thread and the item is already stored when it runs.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                // With no main window the item is still stored; only the menu update is skipped.
                if (Application.Current.MainWindow != null)
                {
                    if (isUndo)
                    {
                        (Application.Current.MainWindow as MainWindow).UndoMenu.IsEnabled = true;
                    }
                    else
                    {
                        (Application.Current.MainWindow as MainWindow).RedoMenu.IsEnabled = true;
                    }
                }
            }));
        }

        /// <summary>
        /// Pull the Operation from the stack.
        /// </summary>
        /// <param name="isUndo">isUndo parameter</param>
        public T Pop(bool isUndo)
        {
            // Items come out last in, first out: the newest item is at the end of the list.
            if (items.Count > 0)
            {
                T item = items[items.Count - 1];
                items.RemoveAt(items.Count - 1);

                // When this pop takes the last item, the matching menu item is disabled so the
                // user cannot ask for an empty history.
                if (items.Count == 0)
                {
                    if (Application.Current.MainWindow != null)
                    {
                        if (isUndo)
                        {
                            (Application.Current.MainWindow as MainWindow).UndoMenu.IsEnabled = false;
                        }
                        else
                        {
                            (Application.Current.MainWindow as MainWindow).RedoMenu.IsEnabled = false;
                        }
                    }
                }

                return item;
            }
            else
            {
                // Popping an empty container also disables the menu item, keeping it in step with
                // the empty state.
                if (Application.Current.MainWindow != null)
                {
                    if (isUndo)
                    {
                        (Application.Current.MainWindow as MainWindow).UndoMenu.IsEnabled = false;
                    }
                    else
                    {
                        (Application.Current.MainWindow as MainWindow).RedoMenu.IsEnabled = false;
                    }
                }
            }

            // For the list type used here the default is null, so callers check Count before
            // popping.
            return default(T);
        }

        /// <summary>
        /// Remove the items in List.
        /// </summary>
        /// <param name="itemAtPosition">Represent the current position</param>
        public void Remove(int itemAtPosition)
        {
            // Positions count from the oldest item at 0 to the newest at Count - 1, as in
            // GetItemByIndex.
            items.RemoveAt(itemAtPosition);
        }


        /// <summary>
        /// Index Count - 1 reads the newest item without removing it; the tab-name lookups use
        /// this.
        /// </summary>
        public T GetItemByIndex(int index)
        {
            return items[index];
        }
        /// <summary>
        /// Clear all the operattions in a container.
        /// </summary>
        public void Clear()
        {
            // Only the items are removed; the Undo and Redo menu items keep whatever state they
            // had.
            items.Clear();
        }
        #endregion
    }

    /// <summary>
    /// DashboardCommandManagerInformation Manager which organizes the undo and redo operations
    /// </summary>
    public class DashboardCommandManagerInformation
    {
        #region Members
        /// <summary>
        /// Undo and Redo operations
        /// </summary>
        private static DashboardCommandContainer<List<IDashboardCommand>> undoStack = new DashboardCommandContainer<List<IDashboardCommand>>();

        /// <summary>
        /// Undo and Redo operations
        /// </summary>
        private static DashboardCommandContainer<List<IDashboardCommand>> redoStack = new DashboardCommandContainer<List<IDashboardCommand>>();

        /// <summary>
        /// CommandStack
        /// </summary>
        private static List<IDashboardCommand> commandStack = new List<IDashboardCommand>();

        /// <summary>
        /// Temporary while redo operation in progress
        /// </summary>
        private static List<IDashboardCommand> tempRedoStack = new List<IDashboardCommand>();

        /// <summary>
        /// Handle undo
        /// </summary>
        internal bool IsUndo = true;

        /// <summary>
        /// Command member
        /// </summary>
        private IDashboardCommand _command;

        /// <summary>
        /// InTransaction
        /// </summary>
        private static bool InTransaction = false;

        /// <summary>
        /// mode
        /// </summary>
        private static Mode mode;

        /// <summary>
        /// _tabName
        /// </summary>
        private static string _tabName;
        #endregion

        /// <summary>
        /// UndostackChangeHandler Delegate
        /// </summary>
        internal delegate void UndoStackChangeHandler();

        /// <summary>
        /// RedostackChangeHandler Delegate
        /// </summary>
        internal delegate void RedoStackChangeHandler();

        /// <summary>
        /// Represent the event Undostackchange
        /// </summary>
        internal event UndoStackChangeHandler UndoStackChange;

        /// <summary>
        /// Represent the event Redostackchange
        /// </summary>
        internal event RedoStackChangeHandler RedoStackChange;

        /// <summary>
        /// Set IDashboardCommand interface
        /// </summary>
        /// <param name="Command">Parameter IDashboardCommand</param>
        internal static void SetCommand(IDashboardCommand Command)
        {
            // Queuing does not run anything; the command takes effect only through Execute or Undo
            // or Redo, or is recorded by Push or EndTransaction.
            commandStack.Add(Command);
        }

        /// <summary>
        /// Execute and store the Undo in an Undo Stack
        /// </summary>
        public void Execute()
        {
            try
            {
                // Setting InProgress first lets IsInProgress report true while the commands run,
                // and it makes the check below clear redo history whenever commands are queued,
                // since a new edit replaces what could be redone.
                mode = Mode.InProgress;
                List<IDashboardCommand> commands = new List<IDashboardCommand>();

                if (commandStack.Count > 0)
                {
                    if (mode == Mode.InProgress)
                    {
                        redoStack.Clear();
                        tempRedoStack.Clear();
                    }

                    for (int i = 0; i < commandStack.Count; i++)
                    {
                        _command = commandStack[i] as IDashboardCommand;

                        // Commands already marked done are skipped, so calling Execute again
                        // inside a transaction runs and batches only the newly queued ones. Every
                        // queued command has to derive from DashboardCommandBase for these casts.
                        if (!((_command as DashboardCommandBase).IsDone))
                        {
                            (_command as DashboardCommandBase).TabName = !string.IsNullOrEmpty(_tabName) ? _tabName : "";
                            // The current tab name is stamped before running, so
                            // GetLastUndoTabName and GetLastRedoTabName can later report where the
                            // batch came from.
                            commands.Add(_command);
                            _command.Execute();
                            (_command as DashboardCommandBase).IsDone = true;
                        }
                    }
                }

                // Inside a transaction the commands stay queued and no batch is pushed;
                // EndTransaction or the next StartTransaction with a tab name stores them later.
                if (!InTransaction)
                {
                    commandStack.Clear();

                    // A caller can set IsUndo to false to run commands without recording them; it
                    // is reset to true afterwards so only that one Execute is left out of history.
                    if (IsUndo)
                    {
                        undoStack.Push(commands, true);
                    }

                    IsUndo = true;
                }
            }
            finally
            {
                // The finally block puts mode back to Completed even when a command throws.
                mode = Mode.Completed;
            }
        }

        /// <summary>
        /// Execute Undo operation
        /// </summary>
        public void Undo()
        {
            // The flag is cleared first so the check after undoing shows whether any undone
            // command set it again.
            GridCanvas designCanvas = (Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignCanvas;     
            designCanvas._addChildren = false;
            try
            {
                // Stack sizes are written to the log parameters before the Undo event is logged.
                EventLogger.ParameterDictionary.Add("Command Stack count", commandStack.Count.ToString());
                if (undoStack != null && undoStack.Count > 0)
                {
                    EventLogger.ParameterDictionary.Add("Undo Stack count", undoStack.Count.ToString());                
                }
                EventLogger.LogEvent("Undo", EventLogger.Module.MainWindow);

                mode = Mode.Undo;

                // In a transaction with pending commands, only the newest pending command is
                // undone and moved to tempRedoStack, where Redo can replay it while the
                // transaction stays open.
                if (InTransaction && commandStack.Count > 0)
                {
                    if (commandStack.Count > 0)
                    {
                        IDashboardCommand undoCommand = (IDashboardCommand)commandStack[commandStack.Count - 1];
                        undoCommand.Undo();
                        // An axis change is notified right after its own undo here, since there is
                        // no batch to notify once for.
                        AxisElementChangedCommand axisElementChangedCommand = undoCommand as AxisElementChangedCommand;
                        if (axisElementChangedCommand != null)
                        {
                            axisElementChangedCommand.NotifyChanges();
                        }
                        tempRedoStack.Add(undoCommand);

                        if (commandStack.Count != 0)
                        {
                            commandStack.RemoveAt(commandStack.Count - 1);
                        }
                    }
                }
                else
                {
                    List<IDashboardCommand> redoCommand = new List<IDashboardCommand>();

                    // Any commands still queued are discarded, and the popped batch list itself
                    // becomes commandStack for the loop.
                    if (undoStack.Count > 0)
                    {
                        commandStack.Clear();
                        commandStack = undoStack.Pop(true);
                        bool hasAxisElementChanged = false;

                        // Commands are undone newest first. For a batch [A, B, C], C, B and A are
                        // undone in that order, and redoCommand becomes [C, B, A].
                        for (int i = commandStack.Count - 1; i >= 0; i--)
                        {
                            _command = commandStack[i] as IDashboardCommand;

                            if (_command is AxisElementChangedCommand)
                            {
                                hasAxisElementChanged = true;
                            }

                            redoCommand.Add(_command);
                            _command.Undo();
                        }

                        // Only one notification is sent per batch, for the last axis command in
                        // redoCommand, which is the earliest one in the original batch.
                        if (hasAxisElementChanged)
                            (redoCommand.LastOrDefault(command => command is AxisElementChangedCommand) as AxisElementChangedCommand).NotifyChanges();

                        // The reversed list goes to the redo container, which also enables the
                        // Redo menu item.
                        redoStack.Push(redoCommand, false);

                        if (UndoStackChange != null)
                        {
                            UndoStackChange();
                        }

                        // Rows are recalculated only when no undone command set _addChildren
                        // again.
                        if (!designCanvas._addChildren)
                        {
                            int row = (Application.Current.MainWindow as MainWindow).SetRowCount(designCanvas.RowCount);
                            // The current rowCount is kept when HasExits holds for the last row
                            // and rowCount is larger than the value from SetRowCount; otherwise
                            // the canvas gets that value but never fewer than 12 rows, so 8 gives
                            // 12 and 15 gives 15.
                            if (designCanvas.HasExits(designCanvas.RowCount - 1, 0, "") && designCanvas.rowCount > row)
                            {
                                designCanvas.RowCount = designCanvas.rowCount;
                            }
                            else
                            {
                                if (row >= 12)
                                {
                                    designCanvas.RowCount = row;
                                }
                                else
                                {
                                    designCanvas.RowCount = 12;
                                }
                            }
                        }
                    }

                    // This clears the popped batch list, which no container refers to any more, so
                    // commandStack starts empty again.
                    commandStack.Clear();
                }
            }
            finally
            {
                mode = Mode.Completed;
            }
        }

        /// <summary>
        /// Execute Redo operation
        /// </summary>
        internal void Redo()
        {
            GridCanvas designCanvas = (Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignCanvas;        
            designCanvas._addChildren = false;
            // row and rowSpan live outside the loop, so values from the last
            // UpdateTileDetailsCommand seen also apply to the row checks of later commands in the
            // batch.
            int row = 0;
            int rowSpan = 0;
            mode = Mode.Redo;

            try
            {
                EventLogger.ParameterDictionary.Add("Command Stack count", commandStack.Count.ToString());
                if (commandStack != null && commandStack.Count > 0)
                {
                    // The pending commands are serialized with Json.NET into the log parameters.
                    EventLogger.ParameterDictionary.Add("Command Stack", JsonConvert.SerializeObject(commandStack));
                }               
               EventLogger.LogEvent("Redo", EventLogger.Module.MainWindow);               
 
                // In a transaction, the newest command from tempRedoStack is executed again and
                // returned to the pending list, reversing one transaction undo step.
                if (InTransaction && tempRedoStack.Count > 0)
                {
                    if (tempRedoStack.Count > 0)
                    {
                        IDashboardCommand redoCommand = (IDashboardCommand)tempRedoStack[tempRedoStack.Count - 1];
                        redoCommand.Execute();                   
                        AxisElementChangedCommand axisElementChangedCommand = redoCommand as AxisElementChangedCommand;
                        if (axisElementChangedCommand != null)
                        {
                            axisElementChangedCommand.NotifyChanges();
                        }
                        commandStack.Add(redoCommand);
                        tempRedoStack.RemoveAt(tempRedoStack.Count - 1);
                    }
                }
                else
                {
                    List<IDashboardCommand> undoCommand = new List<IDashboardCommand>();

                    if (redoStack.Count > 0)
                    {
                        bool hasAxisElementChanged = false;
                        // Pending transaction commands are copied into a batch of their own before
                        // commandStack is replaced, so they are not lost.
                        if (InTransaction && commandStack.Count > 0)
                        {
                            undoStack.Push(new List<IDashboardCommand>(commandStack), true);
                        }
                        // The redo batch was stored reversed by Undo, so walking it from the end
                        // replays the original order: [C, B, A] runs A, B, C, and undoCommand
                        // becomes [A, B, C] again.
                        commandStack = redoStack.Pop(false);

                        for (int i = commandStack.Count - 1; i >= 0; i--)
                        {
                            _command = commandStack[i] as IDashboardCommand;

                            if (_command is AxisElementChangedCommand)
                            {
                                hasAxisElementChanged = true;
                            }

                            if(_command is UpdateTileDetailsCommand)
                            {                                 
                                row = (_command as UpdateTileDetailsCommand)._row;
                                rowSpan = (_command as UpdateTileDetailsCommand)._rowSpan;                               
                            }

                            undoCommand.Add(_command);
                            _command.Execute();

                            // The canvas grows to fit the tile: row 10 with rowSpan 4 on 12 rows
                            // gives 14 rows; otherwise SetRowCount recalculates the count.
                            if (row + rowSpan > designCanvas.RowCount)
                            {
                                designCanvas.RowCount = row + rowSpan;
                            }
                            else
                            {
                                int rowCount = (Application.Current.MainWindow as MainWindow).SetRowCount(designCanvas.RowCount);
                                designCanvas.RowCount = rowCount;
                            }
                        }

                        if (hasAxisElementChanged)
                            (undoCommand.LastOrDefault(command => command is AxisElementChangedCommand) as AxisElementChangedCommand).NotifyChanges();

                        // Unlike Execute, this does not clear the redo container, so later batches
                        // can still be redone in turn.
                        undoStack.Push(undoCommand, true);

                        if (RedoStackChange != null)
                        {
                            RedoStackChange();
                        }
                    }

                    commandStack.Clear();
                }
            }
            finally
            {
                mode = Mode.Completed;
            }
        }

        /// <summary>
        /// Updating stacks without executing.
        /// </summary>
        public void Push()
        {
            // Works like Execute but neither runs the commands nor checks or sets IsDone; it
            // records edits that have already been applied.
            mode = Mode.InProgress;
            List<IDashboardCommand> commands = new List<IDashboardCommand>();

            if (commandStack.Count > 0)
            {
                if (mode == Mode.InProgress)
                {
                    // New history clears redo history here too, whenever commands are queued.
                    redoStack.Clear();
                    tempRedoStack.Clear();
                }

                for (int i = 0; i < commandStack.Count; i++)
                {
                    (commandStack[i] as DashboardCommandBase).TabName = !string.IsNullOrEmpty(_tabName) ? _tabName : "";
                    _command = commandStack[i] as IDashboardCommand;
                    commands.Add(commandStack[i]);
                }
            }

            // Inside a transaction the commands stay queued, as in Execute.
            if (!InTransaction)
            {
                if (IsUndo)
                {
                    undoStack.Push(commands, true);
                }

                IsUndo = true;
                commandStack.Clear();
            }

            mode = Mode.Completed;
        }

        /// <summary>
        /// Check whether the undo operation is present or not
        /// </summary>
        internal static bool HasUndoOperation()
        {
            // Pending transaction commands count as undoable, matching the single-step branch in
            // Undo.
            if (undoStack.Count > 0 || (commandStack.Count > 0 && InTransaction))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Check whether the redo operation is present or not
        /// </summary>
        internal static bool HasRedoOperation()
        {
            // Commands undone inside a transaction count as redoable, matching the single-step
            // branch in Redo.
            if (redoStack.Count > 0 || (tempRedoStack.Count > 0 && InTransaction))
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Starting transation
        /// </summary>
        internal static void StartTransaction()
        {
            InTransaction = true;
        }

        /// <summary>
        /// Starting transation with tabName
        /// </summary>
        /// <param name="tabName">tabName parameter</param> 
        internal static void StartTransaction(string tabName)
        {
            // Commands left from an earlier transaction are first stored as one batch, so they
            // stay apart from the new tab's edits.
            if (commandStack.Count > 0)
            {
                EndTransaction();
            }

            // The "DashboardDesigner" tab records each Execute as its own batch; any other tab
            // name opens a transaction.
            if (tabName != "DashboardDesigner")
            {
                InTransaction = true;
            }
            else
            {
                InTransaction = false;
            }
                      
            _tabName = tabName;
        }
        /// <summary>
        /// Ending a transation
        /// </summary>
        internal static void EndTransaction()
        {
            // With nothing pending, the transaction just closes and no empty batch is pushed.
            if (commandStack.Count == 0)
            {
                InTransaction = false;
                return;
            }

            // The commands are copied into a new list so clearing commandStack below does not
            // empty the stored batch.
            List<IDashboardCommand> batchCommand = new List<IDashboardCommand>();

            foreach (var item in commandStack)
            { 
                batchCommand.Add(item);
            }

            undoStack.Push(batchCommand, true);
            commandStack.Clear();
            InTransaction = false;
        }

        /// <summary>
        /// Clearing all the operations
        /// </summary>
        internal static void Clear()
        {
            // Pending commands, tempRedoStack and the menu states are left as they are.
            undoStack.Clear();
            redoStack.Clear();
        }

        /// <summary>
        /// check for undo operation
        /// </summary>
        internal static bool IsInUndo()
        {
            // mode goes back to Completed when Undo finishes, so this is true only while an undo
            // is running.
            return mode == Mode.Undo;
        }

        /// <summary>
        /// check for redo operation
        /// </summary>
        internal static bool IsInRedo()
        {
            return mode == Mode.Redo;
        }

        /// <summary>
        /// check is transaction is available or not
        /// </summary>
        internal static bool IsInTransaction()
        {
            return InTransaction;
        }

        /// <summary>
        /// check whether the mode is inprogress or in completed state
        /// </summary>
        internal static bool IsInProgress()
        {
            return mode == Mode.InProgress;
        }

        /// <summary>
        /// find TabName for Undo
        /// </summary>
        internal static string GetLastUndoTabName()
        {
            // Outside a transaction the tab comes from the first command of the newest undo batch,
            // or an empty string when there is none.
            if (!InTransaction)
            {
                if (undoStack.Count == 0)
                    return "";
                else
                    return undoStack.GetItemByIndex(undoStack.Count - 1).Select(stack => (stack as DashboardCommandBase).TabName).FirstOrDefault();
            }
            else
            {
                // In a transaction the newest pending command gives the tab; without pending
                // commands the newest undo batch is used.
                if (commandStack.Count != 0)
                    return (commandStack[commandStack.Count - 1] as DashboardCommandBase).TabName;
                else
                {
                    if (undoStack.Count == 0)
                        return "";
                    else
                        return undoStack.GetItemByIndex(undoStack.Count - 1).Select(stack => (stack as DashboardCommandBase).TabName).FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// find TabName for Redo
        /// </summary>
        internal static string GetLastRedoTabName()
        {
            // In a transaction the current tab name is returned directly, whatever is in
            // tempRedoStack.
            if (!InTransaction)
            {
                if (redoStack.Count == 0)
                    return "";
                else
                    return redoStack.GetItemByIndex(redoStack.Count - 1).Select(stack => (stack as DashboardCommandBase).TabName).FirstOrDefault();
            }
            else
            {
                return _tabName;
            }
        }
    }
}
