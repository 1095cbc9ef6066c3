// Stand-in for DevExpress.XtraLayout (DevExpress is not served here): a LayoutControl that places
// each item's control in a TableLayoutPanel built from the designer's column and row definitions.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraLayout.Utils
{
    public enum LayoutMode { Regular, Table }

    public class Padding
    {
        public Padding(int left, int right, int top, int bottom)
        {
            Value = new System.Windows.Forms.Padding(left, top, right, bottom);
        }

        public System.Windows.Forms.Padding Value { get; }
    }
}

namespace DevExpress.XtraLayout
{
    public class ColumnDefinition
    {
        public SizeType SizeType { get; set; }
        public double Width { get; set; }
    }

    public class RowDefinition
    {
        public SizeType SizeType { get; set; }
        public double Height { get; set; }
    }

    public class OptionsTableLayoutGroup
    {
        public List<ColumnDefinition> ColumnDefinitions { get; } = new List<ColumnDefinition>();
        public List<RowDefinition> RowDefinitions { get; } = new List<RowDefinition>();
    }

    public class OptionsTableLayoutItem
    {
        public int ColumnIndex { get; set; }
        public int RowIndex { get; set; }
        public int ColumnSpan { get; set; } = 1;
    }

    public class OptionsCustomizationForm
    {
        public Rectangle DesignTimeCustomizationFormPositionAndSize { get; set; }
    }

    public class BaseLayoutItem : ISupportInitialize
    {
        public string Name { get; set; }
        public Point Location { get; set; }
        public Size Size { get; set; }
        /// <summary>
        /// This stub never draws an item's label, so TextVisible and TextSize have no effect,
        /// unlike DevExpress, which shows the item text beside the control.
        /// </summary>
        public bool TextVisible { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class LayoutControlItem : BaseLayoutItem
    {
        public Control Control { get; set; }
        public Size TextSize { get; set; }
        public OptionsTableLayoutItem OptionsTableLayoutItem { get; } = new OptionsTableLayoutItem();
    }

    public class LayoutControlGroup : BaseLayoutItem
    {
        public DevExpress.Utils.DefaultBoolean EnableIndentsWithoutBorders { get; set; }
        public bool GroupBordersVisible { get; set; }
        public List<BaseLayoutItem> Items { get; } = new List<BaseLayoutItem>();
        public Utils.LayoutMode LayoutMode { get; set; }
        public OptionsTableLayoutGroup OptionsTableLayoutGroup { get; } = new OptionsTableLayoutGroup();
        public Utils.Padding Padding { get; set; }
    }

    public class LayoutControl : TableLayoutPanel, ISupportInitialize
    {
        public LayoutControlGroup Root { get; set; }
        public OptionsCustomizationForm OptionsCustomizationForm { get; } = new OptionsCustomizationForm();

        public void BeginInit() { }

        /// <summary>Lays the root group's items out in the table it defines.</summary>
        public void EndInit()
        {
            if (Root == null) return;
            ColumnStyles.Clear();
            RowStyles.Clear();
            ColumnCount = Root.OptionsTableLayoutGroup.ColumnDefinitions.Count;
            RowCount = Root.OptionsTableLayoutGroup.RowDefinitions.Count;
            // The last auto-sized column takes the width left, so the table fits the control.
            var columns = Root.OptionsTableLayoutGroup.ColumnDefinitions;
            var stretch = columns.FindLastIndex(column => column.SizeType == SizeType.AutoSize);
            for (var i = 0; i < columns.Count; i++)
                ColumnStyles.Add(i == stretch ? new ColumnStyle(SizeType.Percent, 100) : new ColumnStyle(columns[i].SizeType, (float)columns[i].Width));
            foreach (var row in Root.OptionsTableLayoutGroup.RowDefinitions)
                RowStyles.Add(new RowStyle(row.SizeType, (float)row.Height));
            if (Root.Padding != null) Padding = Root.Padding.Value;
            foreach (var item in Root.Items)
            {
                // Only direct items of Root that are LayoutControlItems with a control are placed.
                // Nested groups and other items are skipped, whereas DevExpress lays out nested
                // groups as well.
                if (!(item is LayoutControlItem layoutItem) || layoutItem.Control == null) continue;
                var options = layoutItem.OptionsTableLayoutItem;
                SetCellPosition(layoutItem.Control, new TableLayoutPanelCellPosition(options.ColumnIndex, options.RowIndex));
                SetColumnSpan(layoutItem.Control, options.ColumnSpan);
                layoutItem.Control.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            }
        }
    }
}
