/*
 * A canvas that sizes itself to the extent of its children and mirrors an observable collection of
 * TableSchemaView items into its Children. Assigning TableSchemaViews subscribes the canvas to
 * that collection and copies its items. Later add, remove and reset notifications are then applied
 * to Children. Dispose unsubscribes, empties the collection and sets the property to null, which
 * runs the property callback again and clears Children.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace DashboardApplication.CustomControls
{
    public class ScrollableCanvas : Canvas, IDisposable
    {
        protected override Size MeasureOverride(Size constraint)
        {
            double width = 0, height = 0;

            foreach (UIElement item in Children)
            {
                // Each child is measured with the canvas's own constraint so that its DesiredSize
                // is current before it is read.
                item.Measure(constraint);

                // An unset position (NaN) counts as 0; a child with Top 40 and desired height 60
                // extends the height to 100.
                height = Math.Max(height, (double.IsNaN(Canvas.GetTop(item)) ? 0 : Canvas.GetTop(item)) + item.DesiredSize.Height);
                width = Math.Max(width, (double.IsNaN(Canvas.GetLeft(item)) ? 0 : Canvas.GetLeft(item)) + item.DesiredSize.Width);
            }

            // The reported size covers the furthest right and bottom edges of all children, so an
            // enclosing scroll viewer can scroll to them; with no children it is 0 by 0.
            return new Size(width, height);
        }
        public static readonly DependencyProperty TableSchemaViewsProperty =
        DependencyProperty.Register("TableSchemaViews", typeof(ObservableCollection<TableSchemaView>),
        typeof(ScrollableCanvas), new PropertyMetadata(delegate(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            ScrollableCanvas me = obj as ScrollableCanvas;

            if (me != null)
            {
                if (args.NewValue != null)
                {
                    ObservableCollection<TableSchemaView> collection = args.NewValue as ObservableCollection<TableSchemaView>;
                    collection.CollectionChanged += me.collection_CollectionChanged;

                    // Items are appended to whatever Children already holds; an empty collection
                    // clears Children instead.
                    if (collection.Count > 0)
                    {
                        foreach (var child in collection)
                        {
                            me.Children.Add(child);
                        }
                    }
                    else
                    {
                        me.Children.Clear();
                    }
                }
                else
                {
                    me.Children.Clear();
                }
            }
        }));
        

        public ObservableCollection<TableSchemaView> TableSchemaViews
        {
            get { return (ObservableCollection<TableSchemaView>)GetValue(TableSchemaViewsProperty); }
            // Only code in the same assembly can assign the collection.
            internal set { SetValue(TableSchemaViewsProperty, value); }
        }
        private void collection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Add and Remove apply the first item carried by the event; Move and Replace leave
            // Children unchanged.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                Children.Add(e.NewItems[0] as TableSchemaView);
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                Children.Remove(e.OldItems[0] as TableSchemaView);
            }
            else if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                Children.Clear();
            }
        }
        #region Dispose Pattern
        /// <summary>
        /// Disposes the control and releases the collection it uses
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
            GC.Collect();
        }
        /// <summary>
        /// Releases all the resources consumed by the current control
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing && this.TableSchemaViews != null)
            {
                this.TableSchemaViews.CollectionChanged -= new NotifyCollectionChangedEventHandler(collection_CollectionChanged);
                this.TableSchemaViews.Clear();
                // Setting null runs the property callback, which clears Children.
                this.TableSchemaViews = null;
            }
        }
        #endregion
    }
}
