/*
 * RedToolTip builds its content from five stacked lines: a bold title, a wrapping description, and
 * then a separator, footer title and footer description that start collapsed. Each footer setter
 * recomputes all three footer visibilities, so a footer appears once it has text and hides again
 * when it is cleared. RedXToolTip appends a second separator and an italic help line after these
 * five, and its German flag rewrites that line's text.
 */
using System.Windows;
using System.Windows.Controls;

namespace TelvoVio
{
    /// <summary>
    /// Tool tip of the panels and toolboxes: Title in bold and Description; under a separator
    /// FooterTitle and FooterDescription, when they are set. It follows every change of them.
    /// </summary>
    public class RedToolTip : ToolTip
    {
        private readonly TextBlock TitleBlock = new TextBlock { FontWeight = FontWeights.Bold };
        private readonly TextBlock DescriptionBlock = new TextBlock { TextWrapping = TextWrapping.Wrap };
        private readonly Separator FooterSeparator = new Separator { Visibility = Visibility.Collapsed };
        private readonly TextBlock FooterTitleBlock = new TextBlock { FontWeight = FontWeights.Bold, Visibility = Visibility.Collapsed };
        private readonly TextBlock FooterDescriptionBlock = new TextBlock { TextWrapping = TextWrapping.Wrap, Visibility = Visibility.Collapsed };

        /// <summary>
        /// Protected so a subclass can append lines below the footer; children show in the order
        /// they are added.
        /// </summary>
        protected StackPanel Lines { get; } = new StackPanel();

        public RedToolTip()
        {
            Lines.Children.Add(TitleBlock);
            Lines.Children.Add(DescriptionBlock);
            Lines.Children.Add(FooterSeparator);
            Lines.Children.Add(FooterTitleBlock);
            Lines.Children.Add(FooterDescriptionBlock);
            // Content is set once; the properties below change the text of these blocks in place.
            Content = Lines;
        }

        public string Title { get { return TitleBlock.Text; } set { TitleBlock.Text = value; } }
        public string Description { get { return DescriptionBlock.Text; } set { DescriptionBlock.Text = value; } }
        /// <summary>
        /// Only the footer setters call ShowFooter; the title and description stay visible even
        /// when empty.
        /// </summary>
        public string FooterTitle { get { return FooterTitleBlock.Text; } set { FooterTitleBlock.Text = value; ShowFooter(); } }
        public string FooterDescription { get { return FooterDescriptionBlock.Text; } set { FooterDescriptionBlock.Text = value; ShowFooter(); } }

        private void ShowFooter()
        {
            FooterTitleBlock.Visibility = string.IsNullOrEmpty(FooterTitle) ? Visibility.Collapsed : Visibility.Visible;
            FooterDescriptionBlock.Visibility = string.IsNullOrEmpty(FooterDescription) ? Visibility.Collapsed : Visibility.Visible;
            // Concatenation treats null as empty, so the separator shows when either footer has
            // text: FooterTitle "Note" with a null description gives "Note" and a visible
            // separator.
            FooterSeparator.Visibility = string.IsNullOrEmpty(FooterTitle + FooterDescription) ? Visibility.Collapsed : Visibility.Visible;
        }
    }

    /// <summary>
    /// A RedToolTip with one more footer line, in German or English: a right click opens the help.
    /// </summary>
    public class RedXToolTip : RedToolTip
    {
        private readonly TextBlock HelpBlock = new TextBlock { FontStyle = FontStyles.Italic };
        private bool _German;

        public RedXToolTip()
        {
            // This separator stays visible, unlike the footer separator.
            Lines.Children.Add(new Separator());
            Lines.Children.Add(HelpBlock);
            // Setting the property here fills the help line, so it starts in English.
            German = false;
        }

        public bool German
        {
            get { return _German; }
            set
            {
                _German = value;
                HelpBlock.Text = value ? "Rechtsklick öffnet die Hilfe" : "Right click opens the help";
            }
        }
    }
}
