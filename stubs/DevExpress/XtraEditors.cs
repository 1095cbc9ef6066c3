// Stand-in for DevExpress.XtraEditors (DevExpress is not served here): the members that BCPrint's
// forms call, each a thin subclass of the WinForms control that does the work.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Combo }

    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
        }

        public ButtonPredefines Kind { get; }
    }
}

namespace DevExpress.XtraEditors
{
    public class FormIconOptions
    {
        private readonly Form m_form;

        public FormIconOptions(Form form)
        {
            m_form = form;
        }

        /// <summary>
        /// This stub only stores Image and never applies it to the form, unlike DevExpress, where
        /// IconOptions.Image sets the form's icon.
        /// </summary>
        public Image Image { get; set; }

        public bool ShowIcon
        {
            get => m_form.ShowIcon;
            set => m_form.ShowIcon = value;
        }
    }

    public class XtraForm : Form
    {
        public XtraForm()
        {
            IconOptions = new FormIconOptions(this);
        }

        public FormIconOptions IconOptions { get; }
    }

    public class ButtonImageOptions
    {
        private readonly Button m_button;

        public ButtonImageOptions(Button button)
        {
            m_button = button;
        }

        public Image Image
        {
            get => m_button.Image;
            set => m_button.Image = value;
        }
    }

    public class SimpleButton : Button
    {
        public SimpleButton()
        {
            ImageOptions = new ButtonImageOptions(this);
        }

        public ButtonImageOptions ImageOptions { get; }
        public object StyleController { get; set; }
    }

    public class LabelControl : Label
    {
        public LabelControl()
        {
            AutoSize = true;
        }

        public object StyleController { get; set; }
    }

    public class RepositoryItem : ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class TextEdit : TextBox
    {
        public TextEdit()
        {
            Properties = new TextEditProperties(this);
        }

        public TextEditProperties Properties { get; }
        public object StyleController { get; set; }
    }

    public class TextEditProperties : RepositoryItem
    {
        private readonly TextBox m_owner;

        public TextEditProperties(TextBox owner)
        {
            m_owner = owner;
        }

        public bool ReadOnly
        {
            get => m_owner.ReadOnly;
            set => m_owner.ReadOnly = value;
        }
    }

    public class ComboBoxEdit : ComboBox
    {
        public ComboBoxEdit()
        {
            Properties = new ComboBoxProperties(this);
        }

        public ComboBoxProperties Properties { get; }
        public object StyleController { get; set; }
    }

    public class ComboBoxProperties : RepositoryItem
    {
        private readonly ComboBox m_owner;

        public ComboBoxProperties(ComboBox owner)
        {
            m_owner = owner;
        }

        public ComboBox.ObjectCollection Items => m_owner.Items;
        /// <summary>
        /// Buttons here is a plain list that nothing reads, so adding an EditorButton changes
        /// nothing on screen. In DevExpress, the buttons in this collection are drawn in the
        /// editor.
        /// </summary>
        public List<Controls.EditorButton> Buttons { get; } = new List<Controls.EditorButton>();
    }

    public class GroupControl : GroupBox, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class ProgressBarControl : ProgressBar
    {
        public ProgressBarControl()
        {
            Properties = new ProgressBarProperties(this);
        }

        public ProgressBarProperties Properties { get; }

        /// <summary>The bar's position, kept within Minimum..Maximum.</summary>
        public object EditValue
        {
            get => Value;
            set => Value = System.Math.Max(Minimum, System.Math.Min(Maximum, System.Convert.ToInt32(value)));
        }
    }

    public class ProgressBarProperties : RepositoryItem
    {
        private readonly ProgressBar m_owner;

        public ProgressBarProperties(ProgressBar owner)
        {
            m_owner = owner;
        }

        public int Step
        {
            get => m_owner.Step;
            set => m_owner.Step = value;
        }

        public int Minimum
        {
            get => m_owner.Minimum;
            set => m_owner.Minimum = value;
        }

        public int Maximum
        {
            get => m_owner.Maximum;
            set => m_owner.Maximum = value;
        }
    }
}
