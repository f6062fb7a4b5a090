/*
 * A control that shows the ControlTemplate stored in ConditionContentTemplate only while it is
 * visible. The ContentProperty attribute makes XAML child content set that template. Both a
 * visibility change and a template change call DoUpdate. When the control becomes hidden, Template
 * is cleared and the built visual tree is dropped. It is rebuilt from the stored template when the
 * control becomes visible again.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace GarsaVik.Client.LayoutControls.Tools
{
    [ContentProperty("ConditionContentTemplate")]
    public sealed class ConditionContent : Control
    {
        
        public ConditionContent()
        {
            // Reacting to visibility is what lets the template be attached and detached as the
            // control is shown and hidden.
            this.IsVisibleChanged += delegate (object sender, DependencyPropertyChangedEventArgs args)
            {
                DoUpdate();
            };
        }

        /// <summary>
        /// The change callback keeps Template in step when a new template is assigned while the
        /// control is already visible.
        /// </summary>
        public static readonly DependencyProperty ConditionContentTemplateProperty = DependencyProperty.Register
(
    "ConditionContentTemplate",
    typeof(ControlTemplate),
    typeof(ConditionContent),
    new PropertyMetadata(null, delegate (DependencyObject o, DependencyPropertyChangedEventArgs args)
    {
        ((ConditionContent)o).OnTemplateChanged();
    })
);

        public ControlTemplate ConditionContentTemplate
        {
            get
            {
                return (ControlTemplate)GetValue(ConditionContentTemplateProperty);
            }
            set
            {
                SetValue(ConditionContentTemplateProperty, value);
            }
        }

        private void DoUpdate()
        {
            // For example, hidden with a template set gives null, and becoming visible assigns the
            // stored template.
            this.Template = IsVisible ? ConditionContentTemplate : null;
        }

        private void OnTemplateChanged()
        {
            DoUpdate();
        }

    }
}
