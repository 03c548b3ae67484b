/*
 * Adorner that records which edge of the adorned element a docked host sits on. It translates the
 * docking layer's DockSide into a WPF Dock value held in a dependency property.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.Windows.Shared;

namespace Syncfusion.Windows.Tools.Controls
{
    [DesignTimeVisible(false)]
    public class HostAdornerVS2003 : TemplatedAdornerBase
    {
        #region Constructors

        public HostAdornerVS2003(UIElement element)
            : base(element)
        {
        }

        #endregion Constructors

        #region Properties

        public Dock Side
        {
            get { return (Dock)GetValue(SideProperty); }
            set { SetValue(SideProperty, value); }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Maps the four edge sides one to one; any other DockSide value throws
        /// NotSupportedException and leaves Side unchanged.
        /// </summary>
        internal void SetDockSide(DockSide side)
        {
            switch (side)
            {
                case DockSide.Left:
                    this.Side = Dock.Left;
                    break;

                case DockSide.Right:
                    this.Side = Dock.Right;
                    break;

                case DockSide.Top:
                    this.Side = Dock.Top;
                    break;

                case DockSide.Bottom:
                    this.Side = Dock.Bottom;
                    break;

                default:
                    throw new NotSupportedException();
            }
        }
        #endregion Methods

        #region Dependency Properties
        /// <summary>
        /// Defaults to Dock.Left; AffectsArrange makes a change of side trigger a new arrange pass.
        /// </summary>
        public static readonly DependencyProperty SideProperty = DependencyProperty.Register("Side", typeof(Dock), typeof(HostAdornerVS2003), new FrameworkPropertyMetadata(Dock.Left, FrameworkPropertyMetadataOptions.AffectsArrange));
        #endregion Dependency Properties

    }



}
