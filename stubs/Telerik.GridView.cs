// Stand-in for Telerik UI for WinForms' RadGridView and its CSV export (Telerik.WinControls.UI,
// Telerik.WinControls.UI.Export), which NuGet does not serve here: a System.Windows.Forms
// DataGridView (full-row selection, read-only) whose DataSource takes any IEnumerable, read at once,
// with one column per public property of the elements in declaration order. Rows, Cells[i].Value,
// IsSelected and SelectedRows follow the user's selection and can be read from any thread;
// setting IsSelected selects the row on screen. Only the members the project calls exist.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Telerik.WinControls.Data;

namespace Telerik.WinControls.Data
{
    /// <summary>Reads a data source the way the bound controls use it.</summary>
    internal static class BindingReader
    {
        /// <summary>The elements of any IEnumerable (none for null), read once.</summary>
        public static List<object> Materialize(object source)
        {
            var list = new List<object>();
            if (source is IEnumerable enumerable && !(source is string))
                foreach (var element in enumerable)
                    list.Add(element);
            return list;
        }

        /// <summary>
        /// The public readable properties of the element type, in declaration order. The element
        /// type comes from IEnumerable&lt;T&gt; when it names a class, else from the first element.
        /// </summary>
        public static PropertyInfo[] Properties(object source, List<object> elements)
        {
            if (source == null) return new PropertyInfo[0];
            Type type = null;
            foreach (var candidate in new[] { source.GetType() }.Concat(source.GetType().GetInterfaces()))
                if (candidate.IsGenericType && candidate.GetGenericTypeDefinition() == typeof(IEnumerable<>))
                {
                    type = candidate.GetGenericArguments()[0];
                    break;
                }

            if (type == null || type == typeof(object) || type.IsInterface)
                type = elements.FirstOrDefault(e => e != null)?.GetType() ?? type;
            if (type == null || type == typeof(object)) return new PropertyInfo[0];
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0 &&
                            p.GetCustomAttribute<BrowsableAttribute>()?.Browsable != false)
                .ToArray();
        }
    }
}

namespace Telerik.WinControls.UI
{
    [Flags]
    public enum BestFitColumnMode
    {
        None = 0,
        HeaderCells = 1,
        DataCells = 2,
        DisplayedDataCells = 4,
        DisplayedCells = HeaderCells | DisplayedDataCells,
        AllCells = HeaderCells | DataCells
    }

    /// <summary>A column of a RadGridView.</summary>
    public class GridViewDataColumn
    {
        internal readonly DataGridViewColumn Column;
        private BestFitColumnMode _autoSizeMode;

        internal GridViewDataColumn(DataGridViewColumn column)
        {
            Column = column;
        }

        public string HeaderText
        {
            get => Column.HeaderText;
            set => Column.HeaderText = value;
        }

        public bool IsVisible
        {
            get => Column.Visible;
            set => Column.Visible = value;
        }

        public int Width
        {
            get => Column.Width;
            set => Column.Width = value;
        }

        public BestFitColumnMode AutoSizeMode
        {
            get => _autoSizeMode;
            set
            {
                _autoSizeMode = value;
                Column.AutoSizeMode =
                    (value & BestFitColumnMode.DataCells) != 0 ? DataGridViewAutoSizeColumnMode.AllCells
                    : (value & BestFitColumnMode.DisplayedDataCells) != 0 ? DataGridViewAutoSizeColumnMode.DisplayedCells
                    : (value & BestFitColumnMode.HeaderCells) != 0 ? DataGridViewAutoSizeColumnMode.ColumnHeader
                    : DataGridViewAutoSizeColumnMode.None;
            }
        }
    }

    public class GridViewColumnCollection : IEnumerable<GridViewDataColumn>
    {
        internal readonly List<GridViewDataColumn> List = new List<GridViewDataColumn>();

        public int Count => List.Count;
        public GridViewDataColumn this[int index] => List[index];
        public IEnumerator<GridViewDataColumn> GetEnumerator() => List.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>A cell: the value of one property of the row's element.</summary>
    public class GridViewCellInfo
    {
        internal GridViewCellInfo(object value)
        {
            Value = value;
        }

        public object Value { get; }
    }

    public class GridViewCellInfoCollection
    {
        private readonly GridViewCellInfo[] _cells;

        internal GridViewCellInfoCollection(GridViewCellInfo[] cells)
        {
            _cells = cells;
        }

        public GridViewCellInfo this[int index] => _cells[index];
    }

    /// <summary>A row of a RadGridView: one element of the data source.</summary>
    public class GridViewRowInfo
    {
        internal DataGridViewRow Row;
        internal volatile bool SelectedField;
        internal readonly object[] Values;

        internal GridViewRowInfo(object[] values)
        {
            Values = values;
            Cells = new GridViewCellInfoCollection(values.Select(v => new GridViewCellInfo(v)).ToArray());
        }

        public GridViewCellInfoCollection Cells { get; }

        /// <summary>Whether the row is selected; setting it selects the row on screen.</summary>
        public bool IsSelected
        {
            get => SelectedField;
            set
            {
                SelectedField = value;
                if (Row != null && Row.DataGridView != null && Row.Selected != value)
                    Row.Selected = value;
            }
        }
    }

    public class GridViewRowCollection : IEnumerable<GridViewRowInfo>
    {
        internal volatile GridViewRowInfo[] Rows = new GridViewRowInfo[0];

        public int Count => Rows.Length;
        public GridViewRowInfo this[int index] => Rows[index];
        public IEnumerator<GridViewRowInfo> GetEnumerator() => ((IEnumerable<GridViewRowInfo>)Rows).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>The rows selected when it was taken, in row order.</summary>
    public class GridViewSelectedRowsCollection : IEnumerable<GridViewRowInfo>
    {
        private readonly GridViewRowInfo[] _rows;

        internal GridViewSelectedRowsCollection(GridViewRowInfo[] rows)
        {
            _rows = rows;
        }

        public int Count => _rows.Length;
        public GridViewRowInfo this[int index] => _rows[index];
        public IEnumerator<GridViewRowInfo> GetEnumerator() => ((IEnumerable<GridViewRowInfo>)_rows).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// A grid bound to any IEnumerable. After binding, the first row is selected, as in the
    /// original. Columns, Rows, SelectedRows, RowCount and DataSource replace the DataGridView
    /// members of the same names.
    /// </summary>
    public class RadGridView : DataGridView
    {
        private object _dataSource;

        public RadGridView()
        {
            ReadOnly = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AutoGenerateColumns = false;
            RowHeadersVisible = false;
            BackgroundColor = System.Drawing.SystemColors.Window;
            MultiSelect = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }

        public string ThemeName { get; set; }

        public new GridViewColumnCollection Columns { get; } = new GridViewColumnCollection();
        public new GridViewRowCollection Rows { get; } = new GridViewRowCollection();
        public new int RowCount => Rows.Count;

        public new GridViewSelectedRowsCollection SelectedRows =>
            new GridViewSelectedRowsCollection(Rows.Rows.Where(r => r.SelectedField).ToArray());

        /// <summary>Any IEnumerable (read at once); null empties the grid.</summary>
        public new object DataSource
        {
            get => _dataSource;
            set
            {
                _dataSource = value;
                var elements = BindingReader.Materialize(value);
                var properties = BindingReader.Properties(value, elements);
                var rows = elements
                    .Select(e => new GridViewRowInfo(properties.Select(p => p.GetValue(e, null)).ToArray()))
                    .ToArray();

                base.Rows.Clear();
                base.Columns.Clear();
                Columns.List.Clear();
                Rows.Rows = rows;
                foreach (var property in properties)
                {
                    var column = new DataGridViewTextBoxColumn
                    {
                        Name = property.Name,
                        HeaderText = property.Name,
                        SortMode = DataGridViewColumnSortMode.Automatic
                    };
                    base.Columns.Add(column);
                    Columns.List.Add(new GridViewDataColumn(column));
                }

                if (properties.Length > 0 && rows.Length > 0)
                {
                    var views = new DataGridViewRow[rows.Length];
                    for (var i = 0; i < rows.Length; i++)
                    {
                        var view = new DataGridViewRow { Tag = rows[i] };
                        view.CreateCells(this, rows[i].Values);
                        rows[i].Row = view;
                        views[i] = view;
                    }

                    base.Rows.AddRange(views);
                    ClearSelection();
                    rows[0].IsSelected = true;
                }

                SyncSelection();
            }
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            SyncSelection();
            base.OnSelectionChanged(e);
        }

        private void SyncSelection()
        {
            var rows = Rows.Rows;
            var selected = new HashSet<GridViewRowInfo>();
            foreach (DataGridViewRow view in base.SelectedRows)
                if (view.Tag is GridViewRowInfo info)
                    selected.Add(info);
            foreach (var row in rows)
                row.SelectedField = selected.Contains(row);
        }
    }
}

namespace Telerik.WinControls.UI.Export
{
    public enum PagingExportOption
    {
        CurrentPageOnly,
        AllPages
    }

    /// <summary>
    /// Writes a RadGridView to a CSV file: a header row of the visible columns' HeaderText, then
    /// every row's values for those columns. Can run on a worker thread.
    /// </summary>
    public class ExportToCSV
    {
        private readonly RadGridView _grid;

        public ExportToCSV(RadGridView grid)
        {
            _grid = grid;
        }

        /// <summary>Accepted; the grid has no pages, so every row is written.</summary>
        public PagingExportOption PagingExportOption { get; set; }

        public void RunExport(string fileName)
        {
            var columns = new List<int>();
            var headers = new List<string>();
            var readColumns = new Action(() =>
            {
                for (var i = 0; i < _grid.Columns.Count; i++)
                {
                    if (!_grid.Columns[i].IsVisible) continue;
                    columns.Add(i);
                    headers.Add(_grid.Columns[i].HeaderText);
                }
            });
            UiThread.Run(_grid, readColumns);

            var text = new StringBuilder();
            text.Append(string.Join(",", headers.Select(Quote))).Append("\r\n");
            foreach (var row in _grid.Rows)
                text.Append(string.Join(",", columns.Select(c =>
                        Quote(Convert.ToString(row.Cells[c].Value, CultureInfo.CurrentCulture)))))
                    .Append("\r\n");
            File.WriteAllText(fileName, text.ToString(), new UTF8Encoding(false));
        }

        /// <summary>The text, quoted (inner quotes doubled) when it holds a comma, quote or line break.</summary>
        private static string Quote(string text)
        {
            if (text == null) return string.Empty;
            if (text.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0) return text;
            return "\"" + text.Replace("\"", "\"\"") + "\"";
        }
    }
}
