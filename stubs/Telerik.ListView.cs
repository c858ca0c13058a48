// Stand-in for Telerik UI for WinForms' RadListView (Telerik.WinControls.UI), which NuGet does not
// serve here: a UserControl around a System.Windows.Forms.ListView (details view, optional check
// boxes) that shows ListViewDataItem objects and keeps them in step with the screen: a user's
// click checks or selects the item, and code setting CheckState or SelectedItem updates the
// screen. Only the members the project calls exist. An item's value for column i is SubItems[i];
// binding DataSource to any IEnumerable makes one item per element and one column per public
// property, in declaration order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.Data;
using Telerik.WinControls.Enumerations;

namespace Telerik.WinControls.UI
{
    public enum ListViewType
    {
        ListView,
        IconsView,
        DetailsView
    }

    public delegate void ListViewItemEventHandler(object sender, ListViewItemEventArgs e);

    public class ListViewItemEventArgs : EventArgs
    {
        public ListViewItemEventArgs(ListViewDataItem item)
        {
            Item = item;
        }

        public ListViewDataItem Item { get; }
    }

    /// <summary>The values of an item, one per column; a change is shown at once.</summary>
    public class ListViewSubDataItemCollection : Collection<object>
    {
        private readonly ListViewDataItem _owner;

        internal ListViewSubDataItemCollection(ListViewDataItem owner)
        {
            _owner = owner;
        }

        protected override void InsertItem(int index, object item)
        {
            base.InsertItem(index, item);
            _owner.Changed();
        }

        protected override void SetItem(int index, object item)
        {
            base.SetItem(index, item);
            _owner.Changed();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            _owner.Changed();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            _owner.Changed();
        }
    }

    /// <summary>An item of a RadListView.</summary>
    public class ListViewDataItem
    {
        private string _text = string.Empty;
        private int _imageIndex = -1;
        internal ToggleState CheckStateField;
        internal bool SelectedField;
        internal RadListView Owner;
        internal ListViewItem View;

        public ListViewDataItem()
        {
            SubItems = new ListViewSubDataItemCollection(this);
        }

        public string Text
        {
            get => _text;
            set
            {
                _text = value ?? string.Empty;
                Changed();
            }
        }

        public object Tag { get; set; }

        public int ImageIndex
        {
            get => _imageIndex;
            set
            {
                _imageIndex = value;
                Changed();
            }
        }

        public ListViewSubDataItemCollection SubItems { get; }

        /// <summary>The value shown in the column of this index.</summary>
        public object this[int columnIndex]
        {
            get => columnIndex >= 0 && columnIndex < SubItems.Count ? SubItems[columnIndex] : null;
            set
            {
                while (SubItems.Count <= columnIndex) SubItems.Add(null);
                SubItems[columnIndex] = value;
            }
        }

        public ToggleState CheckState
        {
            get => CheckStateField;
            set
            {
                if (CheckStateField == value) return;
                CheckStateField = value;
                Owner?.ItemCheckStateSet(this);
            }
        }

        internal void Changed()
        {
            Owner?.RefreshItem(this);
        }
    }

    /// <summary>The items of a RadListView.</summary>
    public class ListViewDataItemCollection : IEnumerable<ListViewDataItem>
    {
        private readonly RadListView _owner;
        internal readonly List<ListViewDataItem> List = new List<ListViewDataItem>();

        internal ListViewDataItemCollection(RadListView owner)
        {
            _owner = owner;
        }

        public int Count
        {
            get { lock (List) return List.Count; }
        }

        public ListViewDataItem this[int index]
        {
            get { lock (List) return List[index]; }
        }

        public void Add(ListViewDataItem item)
        {
            _owner.AddItem(item);
        }

        public void Clear()
        {
            _owner.ClearItems();
        }

        internal ListViewDataItem[] Snapshot()
        {
            lock (List) return List.ToArray();
        }

        public IEnumerator<ListViewDataItem> GetEnumerator() => ((IEnumerable<ListViewDataItem>)Snapshot()).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>A column of a RadListView in details view.</summary>
    public class ListViewDetailColumn
    {
        private string _headerText;
        private float _width = 120;
        private bool _visible = true;
        internal RadListView Owner;
        internal ColumnHeader Header;

        public ListViewDetailColumn(string name, string headerText)
        {
            Name = name;
            _headerText = headerText;
        }

        public string Name { get; }

        public string HeaderText
        {
            get => _headerText;
            set
            {
                _headerText = value;
                if (Header != null) Header.Text = value;
            }
        }

        public float Width
        {
            get => _width;
            set
            {
                _width = value;
                if (Header != null) Header.Width = (int)value;
            }
        }

        public bool Visible
        {
            get => _visible;
            set
            {
                if (_visible == value) return;
                _visible = value;
                Owner?.RebuildView();
            }
        }
    }

    /// <summary>The columns of a RadListView.</summary>
    public class ListViewColumnCollection : IEnumerable<ListViewDetailColumn>
    {
        private readonly RadListView _owner;
        internal readonly List<ListViewDetailColumn> List = new List<ListViewDetailColumn>();

        internal ListViewColumnCollection(RadListView owner)
        {
            _owner = owner;
        }

        public int Count => List.Count;

        public ListViewDetailColumn this[int index] => List[index];

        public void AddRange(params ListViewDetailColumn[] columns)
        {
            foreach (var column in columns) AddSilently(column);
            _owner.RebuildView();
        }

        internal void AddSilently(ListViewDetailColumn column)
        {
            column.Owner = _owner;
            List.Add(column);
        }

        internal void ClearSilently()
        {
            foreach (var column in List)
            {
                column.Owner = null;
                column.Header = null;
            }

            List.Clear();
        }

        public IEnumerator<ListViewDetailColumn> GetEnumerator() => List.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// A list of ListViewDataItem objects. ItemCheckedChanged follows every change of an item's
    /// CheckState (by the user or by code); SelectedItemChanged follows every change of
    /// SelectedItem. Items, CheckedItems, SelectedItem(s) and SelectedIndex can be read from any
    /// thread; changes belong on the control's thread.
    /// </summary>
    public class RadListView : UserControl, ISupportInitialize
    {
        private readonly ListView _list;
        private ListViewType _viewType = ListViewType.DetailsView;
        private ListViewDataItem _selectedItem;
        private object _dataSource;
        private bool _sync;
        private bool _selectionSyncPending;

        public RadListView()
        {
            _list = new ListView
            {
                Dock = DockStyle.Fill,
                View = View.Details,
                FullRowSelect = true,
                HideSelection = false,
                MultiSelect = false
            };
            _list.ItemChecked += List_ItemChecked;
            _list.SelectedIndexChanged += List_SelectedIndexChanged;
            Controls.Add(_list);
            Items = new ListViewDataItemCollection(this);
            Columns = new ListViewColumnCollection(this);
        }

        /// <summary>
        /// ThemeName is stored and never read, so no theme is applied. Telerik's RadListView
        /// restyles itself by the named theme.
        /// </summary>
        public string ThemeName { get; set; }

        public event ListViewItemEventHandler ItemCheckedChanged;
        public event EventHandler SelectedItemChanged;

        public ListViewDataItemCollection Items { get; }
        public ListViewColumnCollection Columns { get; }

        public bool ShowCheckBoxes
        {
            get => _list.CheckBoxes;
            set
            {
                _list.CheckBoxes = value;
                RebuildView();
            }
        }

        public ListViewType ViewType
        {
            get => _viewType;
            set
            {
                _viewType = value;
                _list.View = value == ListViewType.DetailsView ? View.Details
                    : value == ListViewType.IconsView ? View.LargeIcon : View.List;
                RebuildView();
            }
        }

        public ReadOnlyCollection<ListViewDataItem> CheckedItems =>
            Array.AsReadOnly(Items.Snapshot().Where(i => i.CheckStateField == ToggleState.On).ToArray());

        public ReadOnlyCollection<ListViewDataItem> SelectedItems =>
            Array.AsReadOnly(Items.Snapshot().Where(i => i.SelectedField).ToArray());

        public ListViewDataItem SelectedItem
        {
            get => _selectedItem;
            set
            {
                _sync = true;
                try
                {
                    foreach (var item in Items.Snapshot())
                    {
                        item.SelectedField = item == value;
                        if (item.View != null && item.View.Selected != item.SelectedField)
                            item.View.Selected = item.SelectedField;
                    }

                    if (value?.View != null)
                    {
                        value.View.Focused = true;
                        if (_list.IsHandleCreated) value.View.EnsureVisible();
                    }
                }
                finally
                {
                    _sync = false;
                }

                UpdateSelectedItem();
            }
        }

        public int SelectedIndex
        {
            get
            {
                var item = _selectedItem;
                if (item == null) return -1;
                lock (Items.List) return Items.List.IndexOf(item);
            }
            set => SelectedItem = value >= 0 && value < Items.Count ? Items[value] : null;
        }

        /// <summary>Any IEnumerable (it is read at once); null clears the items and the columns.</summary>
        public object DataSource
        {
            get => _dataSource;
            set
            {
                _dataSource = value;
                var elements = BindingReader.Materialize(value);
                var properties = BindingReader.Properties(value, elements);
                DetachAll();
                Columns.ClearSilently();
                foreach (var property in properties)
                    Columns.AddSilently(new ListViewDetailColumn(property.Name, property.Name));
                var items = new List<ListViewDataItem>();
                foreach (var element in elements)
                {
                    var item = new ListViewDataItem();
                    foreach (var property in properties)
                        item.SubItems.Add(property.GetValue(element, null));
                    item.Text = item.SubItems.Count > 0 ? Format(item.SubItems[0]) : Format(element);
                    item.Owner = this;
                    items.Add(item);
                }

                lock (Items.List) Items.List.AddRange(items);
                RebuildView();
                UpdateSelectedItem();
            }
        }

        public void BeginUpdate() => _list.BeginUpdate();
        public void EndUpdate() => _list.EndUpdate();

        internal void AddItem(ListViewDataItem item)
        {
            item.Owner = this;
            lock (Items.List) Items.List.Add(item);
            if (EnsureColumns(item.SubItems.Count))
            {
                RebuildView();
                return;
            }

            _sync = true;
            try
            {
                _list.Items.Add(CreateView(item));
            }
            finally
            {
                _sync = false;
            }
        }

        internal void ClearItems()
        {
            DetachAll();
            UpdateSelectedItem();
        }

        private void DetachAll()
        {
            ListViewDataItem[] old;
            lock (Items.List)
            {
                old = Items.List.ToArray();
                Items.List.Clear();
            }

            _sync = true;
            try
            {
                _list.Items.Clear();
            }
            finally
            {
                _sync = false;
            }

            foreach (var item in old)
            {
                item.Owner = null;
                item.View = null;
                item.SelectedField = false;
            }
        }

        /// <summary>In details view, adds unnamed columns so that every value of an item is shown.</summary>
        private bool EnsureColumns(int count)
        {
            if (_viewType != ListViewType.DetailsView || count <= Columns.Count) return false;
            while (Columns.Count < count)
                Columns.AddSilently(new ListViewDetailColumn("column" + Columns.Count, string.Empty));
            return true;
        }

        private static string Format(object value) =>
            value == null ? string.Empty : Convert.ToString(value, CultureInfo.CurrentCulture);

        private string[] Texts(ListViewDataItem item)
        {
            if (_viewType == ListViewType.DetailsView)
            {
                var texts = new List<string>();
                for (var i = 0; i < Columns.Count; i++)
                    if (Columns[i].Visible)
                        texts.Add(Format(item[i]));
                if (texts.Count > 0) return texts.ToArray();
            }

            return new[] { item.Text.Length > 0 ? item.Text : Format(item[0]) };
        }

        private ListViewItem CreateView(ListViewDataItem item)
        {
            var view = new ListViewItem(Texts(item))
            {
                Tag = item,
                Checked = item.CheckStateField == ToggleState.On
            };
            // The inner ListView is never given an image list, so an ImageIndex draws no image in
            // this stub. Telerik takes the image from the control's ImageList.
            if (item.ImageIndex >= 0) view.ImageIndex = item.ImageIndex;
            item.View = view;
            return view;
        }

        /// <summary>Rebuilds the shown columns and rows from the items (after a column or view change).</summary>
        internal void RebuildView()
        {
            _sync = true;
            _list.BeginUpdate();
            try
            {
                _list.Items.Clear();
                _list.Columns.Clear();
                if (_viewType == ListViewType.DetailsView)
                    foreach (var column in Columns)
                    {
                        column.Header = null;
                        if (!column.Visible) continue;
                        column.Header = new ColumnHeader { Text = column.HeaderText, Width = (int)column.Width };
                        _list.Columns.Add(column.Header);
                    }

                var items = Items.Snapshot();
                _list.Items.AddRange(items.Select(CreateView).ToArray());
                foreach (var item in items)
                    if (item.SelectedField)
                        item.View.Selected = true;
            }
            finally
            {
                _list.EndUpdate();
                _sync = false;
            }
        }

        internal void RefreshItem(ListViewDataItem item)
        {
            if (EnsureColumns(item.SubItems.Count))
            {
                RebuildView();
                return;
            }

            var view = item.View;
            if (view == null) return;
            var texts = Texts(item);
            view.Text = texts[0];
            while (view.SubItems.Count < texts.Length) view.SubItems.Add(string.Empty);
            for (var i = 1; i < texts.Length; i++) view.SubItems[i].Text = texts[i];
            if (item.ImageIndex >= 0) view.ImageIndex = item.ImageIndex;
        }

        internal void ItemCheckStateSet(ListViewDataItem item)
        {
            if (item.View != null)
            {
                _sync = true;
                try
                {
                    item.View.Checked = item.CheckStateField == ToggleState.On;
                }
                finally
                {
                    _sync = false;
                }
            }

            ItemCheckedChanged?.Invoke(this, new ListViewItemEventArgs(item));
        }

        private void List_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (_sync || !(e.Item.Tag is ListViewDataItem item)) return;
            var state = e.Item.Checked ? ToggleState.On : ToggleState.Off;
            if (item.CheckStateField == state) return;
            item.CheckStateField = state;
            ItemCheckedChanged?.Invoke(this, new ListViewItemEventArgs(item));
        }

        private void List_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_sync) return;
            // A click raises this once for the old item and once for the new one: read the
            // selection once both have passed.
            if (IsHandleCreated)
            {
                if (_selectionSyncPending) return;
                _selectionSyncPending = true;
                BeginInvoke(new Action(SyncSelectionFromView));
            }
            else
            {
                SyncSelectionFromView();
            }
        }

        private void SyncSelectionFromView()
        {
            _selectionSyncPending = false;
            var items = Items.Snapshot();
            foreach (var item in items) item.SelectedField = false;
            foreach (ListViewItem view in _list.SelectedItems)
                if (view.Tag is ListViewDataItem item && item.Owner == this)
                    item.SelectedField = true;
            UpdateSelectedItem();
        }

        private void UpdateSelectedItem()
        {
            var items = Items.Snapshot();
            var current = _selectedItem;
            ListViewDataItem next;
            if (current != null && current.Owner == this && current.SelectedField)
                next = current;
            else
                next = items.FirstOrDefault(i => i.SelectedField);
            if (next == current) return;
            _selectedItem = next;
            SelectedItemChanged?.Invoke(this, EventArgs.Empty);
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}
