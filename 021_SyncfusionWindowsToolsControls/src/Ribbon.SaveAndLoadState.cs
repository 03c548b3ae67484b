/*
 * Saves and restores the Ribbon's user layout: Quick Access Toolbar contents, tab and bar order,
 * user-built tabs and bars, collapsed tabs and the hosting window's bounds. Saving first stamps
 * attached "original index" properties on toolbar items, tabs and bars, then collects the state
 * into a RibbonStateParams object and writes it as XAML to isolated storage or to a caller's
 * XmlWriter. Loading reads that XAML back and passes it to ApplyStateParams, with flags for which
 * parts to apply. When there is no saved state, the loaders stamp the original indices instead, so
 * a later save has a baseline to compare against. RestoreCustomRibbonTab and CreateBarForOldTab
 * rebuild user-made tabs and bars from stored item index strings and mark them with Tag "True" so
 * the index stamping leaves them alone.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.Windows.Tools;
using Syncfusion.Windows.Shared;

using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Resources;
using System.Windows.Markup;




using System.IO.IsolatedStorage;
using System.IO;

namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>
    /// Represents a class for Ribbon
    /// </summary>
    public partial class Ribbon : Selector, IDisposable
    {
        /// <summary>
        /// Fires the load dynamic items.
        /// </summary>
        /// <param name="e">The e.</param>
        protected internal virtual void FireLoadDynamicItems(DynamicItemsEventArgs e)
        {
            // Calls the LoadDynamicItems delegate with only the event args and no sender, and only
            // when a handler is attached.
            if (LoadDynamicItems != null)
                LoadDynamicItems(e);
        }

        /// <summary>
        /// Saves the initial state.
        /// </summary>
        /// <remarks></remarks>
        private void SaveInitialState()
        {
            // Writes a snapshot to the file named by reset_StoreFile. It goes through
            // SaveDefaultState, so what is captured depends on the AutoPersist flags, not on
            // PersistElements.
            SaveDefaultState(reset_StoreFile);
        }

        /// <summary>
        /// Gets the save date.
        /// </summary>
        /// <param name="saveQAT">if set to <c>true</c> [save QAT].</param>
        /// <param name="saveRibbon">if set to <c>true</c> [save ribbon].</param>
        /// <returns></returns>
        /// <remarks></remarks>
        private RibbonStateParams GetSaveData(bool saveQAT, bool saveRibbon)
        {
            // Collects an index string for each toolbar item that is not part of the stamped
            // default set, with each entry ending in ';'.
            StringBuilder buildResult = new StringBuilder();

            // Stamping the default items here gives them a QAT index other than -1, which keeps
            // them out of buildResult in the loop below.
            if (saveQAT)
            {
                AttachQATIndexes();
            }
            if (this.QuickAccessToolBar != null)
            {
                // Walks the command manager's Items by position but reads
                // QuickAccessToolBar.Items[i] at the same position, so the two lists are expected
                // to line up item for item.
                for (int i = 0; i < this.QuickAccessToolBar.InternalCommandManager.Items.Count; i++)
                {
                    if (this.QuickAccessToolBar.InternalCommandManager.Items[i].isItemAvailable)
                    {
                        // An item still at -1 was added after the defaults were stamped. For
                        // example, if defaults got 0 and 1 and the user added one more, only the
                        // new item's string plus ";" is appended.
                        if (QuickAccessToolBar.GetQATItemIndex(this.QuickAccessToolBar.Items[i] as DependencyObject) == -1)
                        {
                            string item = this.GetItemIndexString(this.QuickAccessToolBar.Items[i], true) + ";";
                            buildResult.Append(item);
                        }
                    }
                }
            }

            // Tabs and bars must carry their original index and header before the Store* calls
            // below read them.
            AttachIndexHeaders();

            //Store RibbonWindow properties
            ArrayList RibbonWindowValues = new ArrayList();

            // The list stays empty when the ribbon is not hosted in a ribbon window. Otherwise it
            // holds Top, Left, Width, Height and then a "true"/"false" string for Maximized, in
            // that order.
            if (m_ribbonWindow != null)
            {
                RibbonWindowValues.Add(RootWindow.Top);
                RibbonWindowValues.Add(RootWindow.Left);
                RibbonWindowValues.Add(RootWindow.Width);
                RibbonWindowValues.Add(RootWindow.Height);
                if (RootWindow.WindowState == System.Windows.WindowState.Maximized)
                    RibbonWindowValues.Add("true");
                else
                    RibbonWindowValues.Add("false");
            }

            // Records the positions in QATInitialItems of default items the user has removed from
            // the toolbar, each followed by a comma. If the items at positions 0 and 2 are gone,
            // the result is "0,2,".
            StringBuilder initialQAT = new StringBuilder();
            if (this.QuickAccessToolBar != null && QATInitialItems != null)
            {
                for (int i = 0; i < QATInitialItems.Count; i++)
                {
                    if (!this.QuickAccessToolBar.Items.Contains(QATInitialItems[i]))
                        initialQAT.Append(i.ToString() + ",");
                }
            }

            RibbonStateParams Params = new RibbonStateParams(this.QuickAccessToolBar, this.qatApplicationItemIndex, buildResult.ToString(), initialQAT.ToString(), this.IsQATBelow, this.RibbonState, RibbonWindowValues);

            // Tab and bar order and collapsed tabs are stored whenever ribbon saving is on. Custom
            // tabs and additions to existing tabs are skipped while internalSave is set.
            if (saveRibbon)
            {
                Params.StoreRibbonTabOrder(this);
                Params.StoreRibbonBarOrder(this);
                if (!this.internalSave)
                {
                    Params.StoreCustomTab(this);
                    Params.StoreOldTabInfo(this);
                }
                Params.StoreCollapsedTabsInfo(this);
            }

            Params.IsNew = true;

            return Params;
        }

        /// <summary>
        /// Attaches the QAT indexes.
        /// </summary>
        /// <remarks></remarks>
        internal void AttachQATIndexes()
        {
            // i counts every toolbar item, skipped ones included, so a stamped index is the item's
            // position in Items. For [A, command-provider button, C], A gets 0 and C gets 2.
            int i = 0;
            // Runs at most once while AllowToSetDefaultItem stays false, because the flag is
            // cleared at the end of this block.
            if (this.QuickAccessToolBar != null && this.QuickAccessToolBar.AllowToSetDefaultItem)
            {
                QATInitialItems = new List<UIElement>();
                List<UIElement> _defaultQATItems = new List<UIElement>();

                foreach (object item in this.QuickAccessToolBar.Items)
                {
                    // Only items that carry neither a tab index from the customization dialog nor
                    // an existing QAT index count as defaults.
                    if (QATCustomizationDialog.GetItemTabIndex(item as DependencyObject) == -1 && QuickAccessToolBar.GetQATItemIndex(item as DependencyObject) == -1)
                    {
                        // RibbonButtons whose Tag is a RibbonCommandProvider are never treated as
                        // default items and are not stamped.
                        if (!(item is RibbonButton) || !((item as RibbonButton).Tag is RibbonCommandProvider))
                        {
                            QuickAccessToolBar.SetQATItemIndex(item as DependencyObject, i);
                            _defaultQATItems.Add(item as UIElement);
                            QATInitialItems.Add(item as UIElement);
                        }
                    }
                    i++;
                }
                this.CheckQATMenuItems(QATInitialItems);
                // The default list is handed to the command manager before Reset, so the reset
                // works from this new set.
                this.QuickAccessToolBar.InternalCommandManager.m_defaultQATItems = _defaultQATItems;
                this.QuickAccessToolBar.InternalCommandManager.Reset();
                this.QuickAccessToolBar.AllowToSetDefaultItem = false;
            }
        }

        /// <summary>
        /// Attaches the index headers.
        /// </summary>
        /// <remarks></remarks>
        internal void AttachIndexHeaders()
        {
            // Ribbon items are either RibbonTab instances or data items whose tab comes from the
            // item container generator. Both branches apply the same stamping to the tab and then
            // to each of its bars.
            foreach (object item in this.Items)
            {
                if (item is RibbonTab)
                {
                    RibbonTab tab = item as RibbonTab;
                    // Tabs with a non-null Tag, such as the "True" set on user-built tabs, are
                    // left unstamped. The -1 check means an original index and header are recorded
                    // only once, and later reordering does not overwrite them.
                    if (tab.Tag == null)
                    {
                        if (QATCustomizationDialog.GetTabOriginalIndex(tab) == -1)
                        {
                            QATCustomizationDialog.SetTabOriginalIndex(tab, this.Items.IndexOf(tab));
                            QATCustomizationDialog.SetTabOriginalHeader(tab, tab.Caption);
                        }
                    }
                    foreach (object control in tab.Items)
                    {
                        if (control is RibbonBar)
                        {
                            RibbonBar bar = control as RibbonBar;
                            if (bar.Tag == null)
                            {
                                if (QATCustomizationDialog.GetBarOriginalIndex(bar) == -1)
                                {
                                    QATCustomizationDialog.SetBarOriginalIndex(bar, tab.Items.IndexOf(bar));
                                    // A bar also records the index of its owning tab in the
                                    // ribbon, so it can be matched back to that tab later.
                                    QATCustomizationDialog.SetTabOriginalIndex(bar, this.Items.IndexOf(item));
                                    QATCustomizationDialog.SetBarOriginalHeader(bar, bar.Header);
                                }
                            }
                        }
                        else
                        {

                            // Items that are not RibbonBars are resolved through the tab's
                            // container generator. If no container has been generated yet, the
                            // result is null and the item is skipped.
                            RibbonBar bar = tab.ItemContainerGenerator.ContainerFromItem(control) as RibbonBar;
                            if (bar != null)
                                if (bar.Tag == null)
                                {
                                    if (QATCustomizationDialog.GetBarOriginalIndex(bar) == -1)
                                    {
                                        QATCustomizationDialog.SetBarOriginalIndex(bar, tab.Items.IndexOf(control));
                                        QATCustomizationDialog.SetTabOriginalIndex(bar, this.Items.IndexOf(tab));
                                        QATCustomizationDialog.SetBarOriginalHeader(bar, bar.Header);
                                    }
                                }
                        }
                    }
                }
                else
                {
                    // Data-bound tab items are resolved to their generated RibbonTab. If none
                    // exists yet, the item is skipped entirely, including its bars.
                    RibbonTab tab = this.ItemContainerGenerator.ContainerFromItem(item) as RibbonTab;
                    if (tab != null)
                    {
                        if (tab.Tag == null)
                        {
                            if (QATCustomizationDialog.GetTabOriginalIndex(tab) == -1)
                            {
                                QATCustomizationDialog.SetTabOriginalIndex(tab, this.Items.IndexOf(item));
                                QATCustomizationDialog.SetTabOriginalHeader(tab, tab.Caption);
                            }
                        }
                        foreach (object control in tab.Items)
                        {
                            if (control is RibbonBar)
                            {
                                RibbonBar bar = control as RibbonBar;
                                if (bar.Tag == null)
                                {
                                    if (QATCustomizationDialog.GetBarOriginalIndex(bar) == -1)
                                    {
                                        QATCustomizationDialog.SetBarOriginalIndex(bar, tab.Items.IndexOf(control));
                                        QATCustomizationDialog.SetTabOriginalIndex(bar, this.Items.IndexOf(item));
                                        QATCustomizationDialog.SetBarOriginalHeader(bar, bar.Header);
                                    }
                                }
                            }
                            else
                            {
                                RibbonBar bar = tab.ItemContainerGenerator.ContainerFromItem(control) as RibbonBar;
                                if (bar != null)
                                    if (bar.Tag == null)
                                    {
                                        if (QATCustomizationDialog.GetBarOriginalIndex(bar) == -1)
                                        {
                                            QATCustomizationDialog.SetBarOriginalIndex(bar, tab.Items.IndexOf(control));
                                            QATCustomizationDialog.SetTabOriginalIndex(bar, this.Items.IndexOf(item));
                                            QATCustomizationDialog.SetBarOriginalHeader(bar, bar.Header);
                                        }
                                    }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Used for the automatic default and reset snapshots. The file is created or overwritten
        /// in the per-user, per-assembly isolated store.
        /// </summary>
        private void SaveDefaultState(string saveFilename)
        {
            bool saveQAT;
            bool saveRibbon;


            IsolatedStorageFile isoStorage = IsolatedStorageFile.GetStore(
                         IsolatedStorageScope.User |
                               IsolatedStorageScope.Assembly, null, null);

            // The toolbar is saved only when the toolbar itself has AutoPersist on. Ribbon layout
            // is saved only when the Ribbon has AutoPersist on and ShowCustomizeRibbon is true.
            saveQAT = this.QuickAccessToolBar != null && this.QuickAccessToolBar.AutoPersist;
            saveRibbon = this.AutoPersist && this.ShowCustomizeRibbon;
            RibbonStateParams SaveData = this.GetSaveData(saveQAT, saveRibbon);
            IsolatedStorageFileStream isoStream = new IsolatedStorageFileStream(saveFilename, FileMode.Create, FileAccess.Write, isoStorage);

            System.Windows.Markup.XamlWriter.Save(SaveData, isoStream);
            isoStream.Close();
        }

        /// <summary>
        /// Saves the state of the ribbon.
        /// </summary>
        /// <remarks></remarks>

        public void SaveRibbonState()
        {
            // Saves to default_StoreFile in the per-user, per-assembly isolated store, and chooses
            // what to save from PersistElements.
            IsolatedStorageFile isoStorage = IsolatedStorageFile.GetStore(
                         IsolatedStorageScope.User |
                               IsolatedStorageScope.Assembly, null, null);

            SaveRibbonState(isoStorage, this.default_StoreFile);
        }

        /// <summary>
        /// Saves the state of the ribbon.
        /// </summary>
        /// <remarks></remarks>
        public void SaveRibbonState(System.Xml.XmlWriter xmlWriter)
        {
            // A null writer is rejected, unlike the load overloads, which treat a null reader as
            // "no saved state".
            if (xmlWriter == null)
            {
                throw new ArgumentNullException("xmlWriter");
            }
            RibbonStateParams SaveData = this.CreateSaveData();
            // The using block disposes the caller's writer once the XAML has been written, so the
            // writer cannot be reused afterwards.
            using (xmlWriter)
            {
                XamlWriter.Save(SaveData, xmlWriter);
            }
        }


        /// <summary>
        /// Saves the state of the ribbon.
        /// </summary>
        /// <param name="isoStorage"></param>
        /// <param name="storeFileName"></param>
        public void SaveRibbonState(IsolatedStorageFile isoStorage, string storeFileName)
        {
            RibbonStateParams SaveData = this.CreateSaveData();
            // FileMode.Create replaces any earlier file with the same name.
            using (IsolatedStorageFileStream isoStream = new IsolatedStorageFileStream(storeFileName, System.IO.FileMode.Create, FileAccess.Write, isoStorage))
            {
                System.Windows.Markup.XamlWriter.Save(SaveData, isoStream);
            }
        }

        /// <summary>
        /// Creates the save data.
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        private RibbonStateParams CreateSaveData()
        {
            // Unlike SaveDefaultState, the public save paths choose what to save from
            // PersistElements rather than from the AutoPersist flags.
            bool saveQAT = this.PersistElements.Contains(RibbonElements.QuickAccessToolbar);
            bool saveRibbon = this.PersistElements.Contains(RibbonElements.Ribbon);
            return this.GetSaveData(saveQAT, saveRibbon);
        }

        /// <summary>
        /// Loads the state of the default.
        /// </summary>
        /// <param name="loadFilename">The load filename.</param>
        /// <remarks></remarks>
        private void LoadDefaultState(string loadFilename)
        {
            IsolatedStorageFile isoStorage = IsolatedStorageFile.GetStore(
                         IsolatedStorageScope.User |
                               IsolatedStorageScope.Assembly, null, null);

            // A missing file is a no-op here. Unlike LoadRibbonState, this does not stamp the
            // original indices.
            if (FileExists(isoStorage, loadFilename))
            {
                IsolatedStorageFileStream stream = new IsolatedStorageFileStream(loadFilename, System.IO.FileMode.Open, isoStorage);
                Object deserializedObject = XamlReader.Load(stream);
                // The as-cast yields null when the XAML root is not a RibbonStateParams, and that
                // null is passed on to ApplyStateParams unchanged.
                RibbonStateParams xmlReadBack = deserializedObject as RibbonStateParams;
                stream.Close();



                // Window bounds are applied only when a ribbon window exists and has AutoPersist
                // on. Ribbon layout is applied according to this Ribbon's AutoPersist.
                bool ribbonWindow = this.m_ribbonWindow != null && this.m_ribbonWindow.AutoPersist;
                this.ApplyStateParams(xmlReadBack, ribbonWindow, this.AutoPersist);
            }
        }

        /// <summary>
        /// Loads the state of the ribbon.
        /// </summary>
        /// <remarks></remarks>
        public void LoadRibbonState()
        {
            IsolatedStorageFile isoStorage = IsolatedStorageFile.GetStore(
                         IsolatedStorageScope.User |
                               IsolatedStorageScope.Assembly, null, null);

            // Reads default_StoreFile from the per-user, per-assembly store, the same file
            // SaveRibbonState() writes.
            LoadRibbonState(isoStorage, this.default_StoreFile);
        }

        /// <summary>
        /// Loads the state of the ribbon.
        /// </summary>
        /// <remarks></remarks>
        public void LoadRibbonState(TextReader reader)
        {
            // A null reader means there is no saved state, so only the original tab, bar and
            // toolbar indices are stamped.
            if (reader == null)
            {
                AttachIndexHeaders();
                AttachQATIndexes();
                return;
            }
            using (XmlTextReader xmlTextReader = new XmlTextReader(reader))
            {
                // DTDs are ignored and no XmlResolver is set, so no external DTDs or entities are
                // fetched while the state is read.
                xmlTextReader.DtdProcessing = DtdProcessing.Ignore;
                xmlTextReader.XmlResolver = null;
                // The XmlReader overload also disposes this reader through its own using block,
                // and then the outer using disposes it again.
                LoadRibbonState(xmlTextReader);
            }
            return;
        }

        /// <summary>
        /// Loads the state of the ribbon.
        /// </summary>
        /// <remarks></remarks>
        public void LoadRibbonState(System.Xml.XmlReader xmlReader)
        {
            if (xmlReader == null)
            {
                AttachIndexHeaders();
                AttachQATIndexes();
                return;
            }

            // Once this flag is set, LoadRibbonState(IsolatedStorageFile, string) no longer reads
            // its file and takes its stamping branch instead.
            this.isXMLStateLoading = true;
            RibbonStateParams xmlReadBack;
            // The using block disposes the caller's reader after the XAML is read.
            using (xmlReader)
            {
                Object deserializedObject = XamlReader.Load(xmlReader);
                xmlReadBack = deserializedObject as RibbonStateParams;
            }

            // Window bounds need both a hosting ribbon window and RibbonWindow in PersistElements.
            // Ribbon layout needs Ribbon in PersistElements.
            bool ribbonWindow = this.m_ribbonWindow != null && this.PersistElements.Contains(RibbonElements.RibbonWindow);
            bool ribbon = this.PersistElements.Contains(RibbonElements.Ribbon);
            this.ApplyStateParams(xmlReadBack, ribbonWindow, ribbon);
        }

        /// <summary>
        /// Loads the state of the ribbon.
        /// </summary>
        /// <param name="isoStorage">The iso storage.</param>
        /// <param name="loadFileName">Name of the load file.</param>
        /// <remarks></remarks>
        public void LoadRibbonState(IsolatedStorageFile isoStorage, string loadFileName)
        {
            // The stored file is read only if it exists and no XML-based load has run. Otherwise,
            // the original indices are stamped as a baseline for later saves.
            if (FileExists(isoStorage, loadFileName) && !isXMLStateLoading)
            {
                RibbonStateParams xmlReadBack;

                using (System.IO.Stream CloneStream = new IsolatedStorageFileStream(loadFileName, FileMode.Open, isoStorage))
                {
                    Object deserializedObject = XamlReader.Load(CloneStream);
                    xmlReadBack = deserializedObject as RibbonStateParams;
                }

                bool ribbonWindow = this.m_ribbonWindow != null && this.PersistElements.Contains(RibbonElements.RibbonWindow);
                bool ribbon = this.PersistElements.Contains(RibbonElements.Ribbon);
                this.ApplyStateParams(xmlReadBack, ribbonWindow, ribbon);
            }
            else
            {
                this.AttachIndexHeaders();
                this.AttachQATIndexes();
            }
        }

        /// <summary>
        /// Deserializes a saved state without applying it. The result is null when the root object
        /// is not a RibbonStateParams, and the reader is disposed afterwards.
        /// </summary>
        public RibbonStateParams GetSerializedList(System.Xml.XmlReader xmlReader)
        {
            RibbonStateParams result = null;
            using (xmlReader)
            {
                Object deserializedObject = XamlReader.Load(xmlReader);
                result = deserializedObject as RibbonStateParams;
            }
            return result;
        }

        /// <summary>
        /// Restores the custom ribbon tab.
        /// </summary>
        /// <param name="Params">The params.</param>
        /// <remarks></remarks>
        private void RestoreCustomRibbonTab(RibbonStateParams Params)
        {
            // Each stored RibbonCustomTab becomes a new RibbonTab appended at the end of Items.
            // The tab and each of its bars get Tag "True", so AttachIndexHeaders leaves them
            // unstamped.
            if (Params != null)
            {
                foreach (object listItem in Params.RibbonCustomTabCollection)
                {
                    RibbonCustomTab customTab = listItem as RibbonCustomTab;
                    if (customTab != null)
                    {
                        RibbonTab tab = new RibbonTab();
                        tab.Caption = customTab.Caption;
                        tab.Tag = "True";
                        foreach (object listBarItem in customTab.RibbonBarCollection)
                        {
                            RibbonCustomBar customBar = listBarItem as RibbonCustomBar;
                            if (customBar != null)
                            {
                                RibbonBar bar = new RibbonBar();
                                bar.Header = customBar.Header;
                                bar.Tag = "True";
                                bar.IsLauncherButtonVisible = false;
                                // j advances once for each entry in ItemIndex, whether or not that
                                // entry resolves to a control. CustomCommandList[j] is therefore
                                // the label stored for the same entry, and the two lists have to
                                // stay the same length and in the same order.
                                int j = 0;
                                foreach (Object item in customBar.ItemIndex)
                                {
                                    UIElement temp = this.GetControlFromItemIndexString(item, false) as UIElement;

                                    // Change the  label if RibbonButton
                                    if (temp != null && temp is RibbonButton)
                                    {
                                        (temp as RibbonButton).Label = customBar.CustomCommandList[j].ToString();
                                    }
                                    else if (temp != null && temp is DropDownButton)
                                    {
                                        (temp as DropDownButton).Label = customBar.CustomCommandList[j].ToString();
                                    }

                                    if (temp != null)
                                    {
                                        try
                                        {
                                            // Index strings that begin with 't', 'c' or 'i' are
                                            // split on commas. Fields 1, 2 and 3 become the source
                                            // tab caption, bar header and item label, so "x,A,B,C"
                                            // gives A, B and C.
                                            if (item.ToString().FirstOrDefault() == 't' || item.ToString().FirstOrDefault() == 'c' || item.ToString().FirstOrDefault() == 'i')
                                            {
                                                string[] itemdetails = item.ToString().Split(',');
                                                QATCustomizationDialog.SetSourceTabCaption(temp, itemdetails[1].ToString());
                                                QATCustomizationDialog.SetSourceBarHeader(temp, itemdetails[2].ToString());
                                                QATCustomizationDialog.SetSourceItemLabel(temp, itemdetails[3].ToString());
                                            }

                                            // Adding an element that already has a logical parent
                                            // throws InvalidOperationException, which is handled
                                            // below by adding a copy instead.
                                            bar.Items.Add(temp);
                                        }
                                        catch (Exception ex)
                                        {
                                            // Only an InvalidOperationException on an element with
                                            // a logical parent is recovered. Any other exception
                                            // drops the item from the bar.
                                            if (ex is InvalidOperationException && LogicalTreeHelper.GetParent(temp) != null)
                                            {
                                                // The copy is stamped from the comma fields: field 0
                                                // as a single-character item type, field 1 as the
                                                // source tab (its tab index is set only if a tab
                                                // with that caption exists), field 2 parsed as the
                                                // bar index, and field 3 as the index string.
                                                UIElement clone = CloneManager.CloneGeneral(temp, false);
                                                string[] listitem = item.ToString().Split(',');
                                                QATCustomizationDialog.SetRibbonItemType(clone, char.Parse(listitem[0]));
                                                //set tab
                                                RibbonTab currenttab = this.Items.OfType<RibbonTab>().FirstOrDefault(t => t.Caption == listitem[1].ToString());
                                                if (currenttab != null)
                                                    QATCustomizationDialog.SetItemTabIndex(clone, this.Items.IndexOf(currenttab));
                                                QATCustomizationDialog.SetSourceTabCaption(clone, listitem[1].ToString());
                                                //set bar index
                                                QATCustomizationDialog.SetItemBarIndex(clone, int.Parse(listitem[2]));
                                                //set totalindex string
                                                QATCustomizationDialog.SetItemIndexString(clone, listitem[3]);
                                                bar.Items.Add(clone);
                                            }
                                        }
                                    }
                                    j++;
                                }
                                tab.Items.Add(bar);
                            }
                        }
                        this.Items.Add(tab);
                    }
                }
            }
        }

        /// <summary>
        /// Creates the bar for old tab.
        /// </summary>
        /// <param name="Params">The params.</param>
        /// <remarks></remarks>
        private void CreateBarForOldTab(RibbonStateParams Params)
        {
            // Rebuilds the bars the user added to existing tabs. Items are resolved and cloned the
            // same way as in RestoreCustomRibbonTab, but their labels are not overridden.
            if (Params != null)
            {
                foreach (object listItem in Params.RibbonOldTabCollection)
                {
                    DefaultRibbonTab oldTab = listItem as DefaultRibbonTab;
                    if (oldTab != null)
                    {
                        foreach (Object listBarItem in oldTab.DefaultRibbonBarCollection)
                        {
                            DefaultRibbonBar customBar = listBarItem as DefaultRibbonBar;
                            if (customBar != null)
                                if (customBar != null)
                                {
                                    RibbonBar bar = new RibbonBar();
                                    bar.Header = customBar.Header;
                                    bar.Tag = "True";
                                    bar.IsLauncherButtonVisible = false;
                                    foreach (Object item in customBar.ItemIndex)
                                    {
                                        UIElement temp = this.GetControlFromItemIndexString(item, false) as UIElement;

                                        if (temp != null)
                                        {
                                            try
                                            {
                                                if (item.ToString().FirstOrDefault() == 't' || item.ToString().FirstOrDefault() == 'c' || item.ToString().FirstOrDefault() == 'i')
                                                {
                                                    string[] itemdetails = item.ToString().Split(',');
                                                    QATCustomizationDialog.SetSourceTabCaption(temp, itemdetails[1].ToString());
                                                    QATCustomizationDialog.SetSourceBarHeader(temp, itemdetails[2].ToString());
                                                    QATCustomizationDialog.SetSourceItemLabel(temp, itemdetails[3].ToString());
                                                }
                                                bar.Items.Add(temp);
                                            }
                                            catch (Exception ex)
                                            {
                                                if (ex is InvalidOperationException && LogicalTreeHelper.GetParent(temp) != null)
                                                {
                                                    UIElement clone = CloneManager.CloneGeneral(temp, false);
                                                    string[] listitem = item.ToString().Split(',');
                                                    QATCustomizationDialog.SetRibbonItemType(clone, char.Parse(listitem[0]));
                                                    //set tab
                                                    RibbonTab currenttab = this.Items.OfType<RibbonTab>().FirstOrDefault(t => t.Caption == listitem[1].ToString());
                                                    if (currenttab != null)
                                                        QATCustomizationDialog.SetItemTabIndex(clone, this.Items.IndexOf(currenttab));
                                                    QATCustomizationDialog.SetSourceTabCaption(clone, listitem[1].ToString());
                                                    //set bar index
                                                    QATCustomizationDialog.SetItemBarIndex(clone, int.Parse(listitem[2]));
                                                    //set totalindex string
                                                    QATCustomizationDialog.SetItemIndexString(clone, listitem[3]);
                                                    bar.Items.Add(clone);
                                                }
                                            }
                                        }
                                    }
                                    // The stored TabIndex picks the target tab, either the item
                                    // itself or its generated container. If neither is a RibbonTab
                                    // the bar is dropped, and an index outside Items makes the
                                    // indexer throw.
                                    RibbonTab targetTab = (this.Items[customBar.TabIndex] as RibbonTab) ?? (this.ItemContainerGenerator.ContainerFromIndex(customBar.TabIndex) as RibbonTab);
                                    if (targetTab != null)
                                        targetTab.Items.Add(bar);
                                }
                        }
                    }
                }
            }
        }


    }


}
