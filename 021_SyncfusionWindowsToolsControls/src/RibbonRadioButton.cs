using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;
using System.Windows.Media;
using Syncfusion.Windows.Shared;
using System.Windows.Controls.Primitives;
using System.ComponentModel;

namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>
    /// Represents the class for Ribbon RadioButton
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]		
    public class RibbonRadioButton : RadioButton, IRibbonControl
    {
        #region static constructor
        static RibbonRadioButton()
        {
            // Makes the default style lookup use this type, so the button gets the ribbon radio
            // button template.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RibbonRadioButton), new FrameworkPropertyMetadata(typeof(RibbonRadioButton)));
        }
        #endregion
        /// <summary>
        /// Initializes new instance of <see cref="RibbonRadioButton"/> class.
        /// </summary>
        public RibbonRadioButton()
        {
            // The button is not focusable by default, so clicking it or tabbing through does not
            // give it keyboard focus.
            Focusable = false;
        }

        /// <summary>
        /// Label dependency property.
        /// </summary>
        public static readonly DependencyProperty LabelProperty =
            DependencyProperty.Register("Label", typeof(string), typeof(RibbonRadioButton),
            new FrameworkPropertyMetadata((PropertyChangedCallback)null));

        /// <summary>
        /// Gets Label value.
        /// </summary>
        public string Label
        {
            get
            {
                // Label returns the text of Content. It ignores any value stored in LabelProperty.
                return this.Content != null ? this.Content.ToString() : string.Empty;
            }
        }

        /// <summary>
        /// SmallIcon dependency property.
        /// </summary>
        public static readonly DependencyProperty SmallIconProperty =
            DependencyProperty.Register("SmallIcon", typeof(ImageSource), typeof(RibbonRadioButton), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnSmallIconChanged)));

        /// <summary>
        /// Gets or sets SmallIcon value.
        /// </summary>
        public ImageSource SmallIcon
        {
            get { return (ImageSource)GetValue(SmallIconProperty); }
            set { SetValue(SmallIconProperty, value); }
        }

        /// <summary>
        /// New SmallIcon value Changed event.
        /// </summary>
        public event PropertyChangedCallback SmallIconChanged;

        /// <summary>
        /// Static methods that called while changing dependency property.
        /// </summary>
        /// <param name="d">DependencyObject</param>
        /// <param name="e">DependencyPropertyChangedEventArgs</param>
        static void OnSmallIconChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RibbonRadioButton)d).OnSmallIconChanged(e);
        }

        /// <summary>
        /// Called when Icon value changed.
        /// </summary>
        /// <param name="e">DependencyPropertyChangedEventArgs</param>
        protected virtual void OnSmallIconChanged(DependencyPropertyChangedEventArgs e)
        {
            // The handler runs only if one is attached. It receives this button as sender,
            // together with the original change arguments.
            if (SmallIconChanged != null)
                SmallIconChanged(this, e);
        }

        /// <summary>
        /// This method is called for right click mouse
        /// </summary>
        /// <param name="e">MouseButtonEventArgs.</param>
        protected override void OnMouseRightButtonUp(MouseButtonEventArgs e)
        {

            base.OnMouseRightButtonUp(e);

            // The visual tree of a control inside a popup ends at the popup root. The loop
            // therefore climbs from each popup to the control whose template holds it, until it
            // finds a Ribbon or runs out of popups.
            Ribbon ribbon = VisualUtils.FindAncestor(this, typeof(Ribbon)) as Ribbon;

            FrameworkElement element = VisualUtils.FindRootVisual(this) as FrameworkElement;

            while (ribbon == null && element != null
                && element.GetType() == VisualUtils.RootPopupType)
            {
                // The popup root's Parent is the Popup, and the Popup's TemplatedParent is the
                // control that owns the popup.
                element = ((element.Parent as Popup).TemplatedParent as FrameworkElement);

                if (element != null)
                {
                    ribbon = (element is Ribbon) ? element as Ribbon :
                        (VisualUtils.FindAncestor(element, typeof(Ribbon)) as Ribbon);

                    element = VisualUtils.FindRootVisual(element) as FrameworkElement;
                }
            }
            // The context menu is created only when the button is inside a Ribbon, even through
            // nested popups.
            if (ribbon != null)
            {
                RibbonContextMenu.CreateContextMenu(this);
            }
            // The right click is always marked handled, even outside a Ribbon, so it does not
            // bubble to ancestors.
            e.Handled = true;

        }

        /// <summary>
        /// Explicit IRibbonControl member that exposes the button's ordinary ToolTip.
        /// </summary>
        object IRibbonControl.ToolTip
        {
            get { return this.ToolTip; }
        }
    }
}
