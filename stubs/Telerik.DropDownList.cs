// Stand-in for Telerik UI for WinForms' RadDropDownList (Telerik.WinControls.UI), which NuGet does
// not serve here: a System.Windows.Forms.ComboBox holding RadListDataItem objects. Only the members
// the project calls exist. The selection is also kept in fields, so SelectedIndex, SelectedItem
// and Items can be read from a worker thread.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI.Data;

namespace Telerik.WinControls.UI
{
    /// <summary>An entry of a RadDropDownList.</summary>
    public class RadListDataItem
    {
        public string Text { get; set; } = string.Empty;
        public object Tag { get; set; }

        public override string ToString() => Text;
    }

    /// <summary>The entries of a RadDropDownList, kept in step with the combo box.</summary>
    public class RadListDataItemCollection : IEnumerable<RadListDataItem>
    {
        private readonly RadDropDownList _owner;
        private readonly List<RadListDataItem> _items = new List<RadListDataItem>();

        internal RadListDataItemCollection(RadDropDownList owner)
        {
            _owner = owner;
        }

        public int Count
        {
            get { lock (_items) return _items.Count; }
        }

        public RadListDataItem this[int index]
        {
            get { lock (_items) return _items[index]; }
        }

        public void Add(RadListDataItem item)
        {
            lock (_items) _items.Add(item);
            _owner.BaseItems.Add(item);
        }

        public void Clear()
        {
            lock (_items) _items.Clear();
            _owner.BaseItems.Clear();
            _owner.ItemsCleared();
        }

        public IEnumerator<RadListDataItem> GetEnumerator()
        {
            lock (_items) return new List<RadListDataItem>(_items).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// A drop-down list. SelectedIndexChanged (with the new Position) is raised whenever the
    /// selected index changes, also when clearing the items removes the selection.
    /// </summary>
    public class RadDropDownList : ComboBox, ISupportInitialize
    {
        private int _selectedIndex = -1;
        private RadDropDownStyle _dropDownStyle = RadDropDownStyle.DropDown;

        public RadDropDownList()
        {
            Items = new RadListDataItemCollection(this);
        }

        public string ThemeName { get; set; }
        public string NullText { get; set; }
        public SortStyle SortStyle { get; set; }
        public RootRadElement RootElement { get; } = new RootRadElement();

        public new event PositionChangedEventHandler SelectedIndexChanged;

        internal ObjectCollection BaseItems => base.Items;

        public new RadListDataItemCollection Items { get; }

        public new RadDropDownStyle DropDownStyle
        {
            get => _dropDownStyle;
            set
            {
                _dropDownStyle = value;
                base.DropDownStyle = value == RadDropDownStyle.DropDownList
                    ? ComboBoxStyle.DropDownList
                    : ComboBoxStyle.DropDown;
            }
        }

        public new int SelectedIndex
        {
            get => _selectedIndex;
            set => base.SelectedIndex = value;
        }

        public new RadListDataItem SelectedItem
        {
            get
            {
                var index = _selectedIndex;
                return index >= 0 && index < Items.Count ? Items[index] : null;
            }
            set => base.SelectedIndex = value == null ? -1 : base.Items.IndexOf(value);
        }

        /// <summary>The selected entry, or none.</summary>
        public ReadOnlyCollection<RadListDataItem> SelectedItems
        {
            get
            {
                var item = SelectedItem;
                return new ReadOnlyCollection<RadListDataItem>(
                    item == null ? new RadListDataItem[0] : new[] { item });
            }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            var index = base.SelectedIndex;
            if (index == _selectedIndex) return;
            _selectedIndex = index;
            SelectedIndexChanged?.Invoke(this, new PositionChangedEventArgs(index));
        }

        internal void ItemsCleared()
        {
            if (_selectedIndex == -1) return;
            _selectedIndex = -1;
            SelectedIndexChanged?.Invoke(this, new PositionChangedEventArgs(-1));
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}
