/*
 * Extends the WPF ToolBar so the overflow panel and its button take a chosen background, the grip
 * thumb can be hidden, and the overflow button shows only while items overflow. Values set before
 * the template exists are kept in fields and applied in OnApplyTemplate. That method also caches
 * the overflow button and thumb, which the setters and the SizeChanged handler then adjust.
 */
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace WPF.Controls
{

    public class ToolBar : System.Windows.Controls.ToolBar
    {
        private ToggleButton overflowButton;
        private Brush _OverflowPanelBackground;
        private Visibility _IsThumbVisible = Visibility.Visible;
        private Thumb thumb;
        public ToolBar()
        {
            SizeChanged += new SizeChangedEventHandler(ToolBar_SizeChanged);
            MouseLeave += new MouseEventHandler(ToolBar_MouseLeave);
        }

        private void ToolBar_MouseLeave(object sender, MouseEventArgs e) { }

        /// <summary>
        /// This runs after each size change, when HasOverflowItems reflects the new width. It
        /// affects the button only once a template has been applied and the button found.
        /// </summary>
        private void ToolBar_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (HasOverflowItems)
            {
                IsOverflowButtonVisible = Visibility.Visible;
            }
            else
            {
                IsOverflowButtonVisible = Visibility.Collapsed;
            }

            // This resets the border to zero after OnApplyTemplate set it to 1, so once the
            // toolbar has been sized it shows no border.
            BorderThickness = new Thickness(0);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            ToolBarOverflowPanel toolBarOverflowPanel = GetTemplateChild("PART_ToolBarOverflowPanel") as ToolBarOverflowPanel;

            if (toolBarOverflowPanel != null)
            {
                // With no OverflowPanelBackground, the panel and its button take the toolbar's own
                // Background.
                toolBarOverflowPanel.Background = this.OverflowPanelBackground ?? this.Background;
                toolBarOverflowPanel.Margin = new Thickness(0);
                overflowButton = toolBarOverflowPanel.FindName("OverflowButton") as ToggleButton;
                if (overflowButton != null)
                {
                    overflowButton.Background = this.OverflowPanelBackground ?? this.Background;
                }
            }

            thumb = GetTemplateChild("ToolBarThumb") as Thumb;
            if (thumb != null)
            {
                // This applies an IsThumbVisible value that was set before the template existed.
                thumb.Visibility = _IsThumbVisible;
            }

            BorderThickness = new Thickness(1);
        }

        public Brush OverflowPanelBackground
        {
            get { return _OverflowPanelBackground; }
            set
            {
                _OverflowPanelBackground = value;

                // Before the template is applied this finds nothing, so only the field is stored
                // and OnApplyTemplate applies it later.
                ToolBarOverflowPanel toolBarOverflowPanel = GetTemplateChild("PART_ToolBarOverflowPanel") as ToolBarOverflowPanel;
                if (toolBarOverflowPanel != null)
                {
                    toolBarOverflowPanel.Background = value ?? this.Background;
                    overflowButton = toolBarOverflowPanel.FindName("OverflowButton") as ToggleButton;
                    if (overflowButton != null)
                    {
                        overflowButton.Background = value;
                    }
                }
            }
        }

        /// <summary>
        /// This does nothing until the overflow button has been found in the template.
        /// </summary>
        public Visibility IsOverflowButtonVisible { set { if (overflowButton != null) overflowButton.Visibility = value; } }
        public Visibility IsThumbVisible { get { return _IsThumbVisible; } set { _IsThumbVisible = value; if (thumb != null) thumb.Visibility = value; } }
    }
}
