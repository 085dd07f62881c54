// Stand-in for the ComponentOne grid (C1.Win.C1FlexGrid.C1FlexGrid), which no registry here serves.
// Only the members that the program's forms use; the real work is handed to Windows Forms' DataGridView.
using System;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    public enum SelectionModeEnum
    {
        Cell = 1,
        Row = 2,
        RowRange = 4,
        /// <summary>A click selects or deselects one row, keeping the others.</summary>
        ListBox = 8
    }

    [Flags]
    public enum SortFlags
    {
        None = 0,
        Ascending = 1,
        Descending = 2
    }

    public enum AllowDraggingEnum
    {
        None
    }

    public enum ColumnPickerSearchMode
    {
        None
    }

    /// <summary>Settings of the column picker, which the stand-in does not show.</summary>
    public class ColumnPickerInfo
    {
        public ColumnPickerSearchMode SearchMode { get; set; }
        public bool ShowColumnMenuItem { get; set; }
        public bool ShowToolButton { get; set; }
    }

    /// <summary>A grid row; row 0 is the fixed header row.</summary>
    public class Row
    {
        private readonly DataGridView m_cView;
        private readonly int m_iRow;

        internal Row(DataGridView cView, int iRow)
        {
            m_cView = cView;
            m_iRow = iRow;
        }

        public bool Selected
        {
            get { return m_iRow > 0 && m_cView.Rows[m_iRow - 1].Selected; }
        }
    }

    /// <summary>The rows, the header row counted.</summary>
    public class RowCollection
    {
        private readonly DataGridView m_cView;

        internal RowCollection(DataGridView cView)
        {
            m_cView = cView;
        }

        public int Count
        {
            // Count always counts exactly one fixed row above the data, whereas in ComponentOne
            // the number of fixed rows is set by Rows.Fixed.
            get { return m_cView.Rows.Count + 1; }
            set
            {
                while (m_cView.Rows.Count > Math.Max(value - 1, 0))
                {
                    m_cView.Rows.RemoveAt(m_cView.Rows.Count - 1);
                }
                while (m_cView.Rows.Count < value - 1)
                {
                    m_cView.Rows.Add();
                }
            }
        }

        /// <summary>The row height; DataGridView draws no text in a row shorter than a line of it and the margins,
        /// and a Japanese line (drawn in a fallback font) is taller than Font.Height.</summary>
        public int DefaultSize
        {
            get { return m_cView.RowTemplate.Height; }
            set { m_cView.RowTemplate.Height = Math.Max(value, TextRenderer.MeasureText("日本", m_cView.Font).Height + 5); }
        }

        public Row this[int iRow]
        {
            get { return new Row(m_cView, iRow); }
        }

        public Row Add()
        {
            // DataGridView selects the first row it gets; only the person's selection counts here.
            bool blSelected = m_cView.SelectedRows.Count > 0;
            Row cRow = new Row(m_cView, m_cView.Rows.Add() + 1);
            if (blSelected == false)
            {
                m_cView.ClearSelection();
            }
            return cRow;
        }
    }

    public class Column
    {
        private readonly DataGridViewColumn m_cColumn;

        internal Column(DataGridViewColumn cColumn)
        {
            m_cColumn = cColumn;
        }

        /// <summary>The width in pixels; -1 sets the default width.</summary>
        public int Width
        {
            get { return m_cColumn.Width; }
            set { m_cColumn.Width = value < 0 ? new DataGridViewTextBoxColumn().Width : Math.Max(value, m_cColumn.MinimumWidth); }
        }
    }

    public class ColumnCollection
    {
        private readonly DataGridView m_cView;

        internal ColumnCollection(DataGridView cView)
        {
            m_cView = cView;
        }

        public Column this[int iCol]
        {
            get { return new Column(m_cView.Columns[iCol]); }
        }
    }

    public class C1FlexGrid : Control, ISupportInitialize
    {
        private readonly GridView m_cView;
        private string m_szColumnInfo = "";
        private bool m_blRedraw = true;

        public event EventHandler SelChange;

        public C1FlexGrid()
        {
            m_cView = new GridView(this);
            m_cView.Dock = DockStyle.Fill;
            m_cView.AllowUserToAddRows = false;
            m_cView.AllowUserToDeleteRows = false;
            m_cView.AllowUserToResizeRows = false;
            m_cView.RowHeadersVisible = false;
            m_cView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            m_cView.MultiSelect = true;
            m_cView.SelectionChanged += (sender, e) => { if (SelChange != null) { SelChange(this, e); } };
            Controls.Add(m_cView);
            Rows = new RowCollection(m_cView);
            Cols = new ColumnCollection(m_cView);
            ColumnPickerInfo = new ColumnPickerInfo();
        }

        public RowCollection Rows { get; private set; }
        public ColumnCollection Cols { get; private set; }
        public ColumnPickerInfo ColumnPickerInfo { get; private set; }
        /// <summary>
        /// Only stored in this stub; in ComponentOne it decides whether the user can drag columns
        /// or rows.
        /// </summary>
        public AllowDraggingEnum AllowDragging { get; set; }
        /// <summary>
        /// In this stub only ListBox changes anything, and every other value still selects whole
        /// rows with multi-select; in ComponentOne, Cell selects a single cell and Row a single
        /// row.
        /// </summary>
        public SelectionModeEnum SelectionMode { get; set; }

        public bool AllowEditing
        {
            get { return !m_cView.ReadOnly; }
            set { m_cView.ReadOnly = !value; }
        }

        /// <summary>
        /// The designer's column layout: "count,...,Columns:0{Name:"...";Caption:"...";}\t1{...}\t".
        /// </summary>
        public string ColumnInfo
        {
            get { return m_szColumnInfo; }
            set
            {
                m_szColumnInfo = value;
                m_cView.Columns.Clear();
                int iCount = int.Parse(value.Substring(0, value.IndexOf(',')));
                for (int iCol = 0; iCol < iCount; iCol++)
                {
                    m_cView.Columns.Add(new DataGridViewTextBoxColumn());
                }
                foreach (Match cColumn in Regex.Matches(value, @"(\d+)\{([^}]*)\}"))
                {
                    DataGridViewColumn cGridColumn = m_cView.Columns[int.Parse(cColumn.Groups[1].Value)];
                    foreach (Match cItem in Regex.Matches(cColumn.Groups[2].Value, "(\\w+):\"([^\"]*)\""))
                    {
                        if (cItem.Groups[1].Value == "Name")
                        {
                            cGridColumn.Name = cItem.Groups[2].Value;
                        }
                        else if (cItem.Groups[1].Value == "Caption")
                        {
                            cGridColumn.HeaderText = cItem.Groups[2].Value;
                        }
                    }
                }
            }
        }

        /// <summary>False holds painting until it is set true again.</summary>
        public bool Redraw
        {
            get { return m_blRedraw; }
            set
            {
                m_blRedraw = value;
                if (value)
                {
                    m_cView.Invalidate();
                }
            }
        }

        /// <summary>The text of a cell; data item n is row n + 1.</summary>
        public object this[int iRow, int iCol]
        {
            get { return m_cView.Rows[iRow - 1].Cells[iCol].Value; }
            set { m_cView.Rows[iRow - 1].Cells[iCol].Value = value; }
        }

        /// <summary>Orders the data rows by the text of one column.</summary>
        public void Sort(SortFlags eFlags, int iCol)
        {
            m_cView.Sort(m_cView.Columns[iCol], (eFlags & SortFlags.Descending) != 0 ?
                ListSortDirection.Descending : ListSortDirection.Ascending);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        private class GridView : DataGridView
        {
            private readonly C1FlexGrid m_cGrid;

            public GridView(C1FlexGrid cGrid)
            {
                m_cGrid = cGrid;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                if (m_cGrid.Redraw)
                {
                    base.OnPaint(e);
                }
            }

            protected override void OnMouseDown(MouseEventArgs e)
            {
                int iRow = HitTest(e.X, e.Y).RowIndex;
                if (m_cGrid.SelectionMode == SelectionModeEnum.ListBox && e.Button == MouseButtons.Left && iRow >= 0)
                {
                    Focus();
                    Rows[iRow].Selected = !Rows[iRow].Selected;
                    return;
                }
                base.OnMouseDown(e);
            }
        }
    }
}
