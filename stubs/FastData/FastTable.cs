// Stand-in for the host's data-table library (Quest.FastData): a thread-safe table of typed
// columns and rows that a grid can bind to. Written from the plug-in's calls only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;

namespace Quest.FastData
{
	/// <summary>
	/// Imitates the host's data-table library with a table that locks SyncRoot on every access and
	/// gives callers enumerations over copied lists. ListChanged is raised asynchronously, through
	/// the synchronization context current at creation or else the thread pool. A column added
	/// later gets a numbered suffix if its name repeats, and every existing row gets a null slot at
	/// that index. Setting a cell through a row or descriptor works, but IList changes such as Add,
	/// Insert, Remove or setting an item throw NotSupportedException.
	/// </summary>
	public interface IFastTable : IDisposable
	{
		FastColumnCollection Columns { get; }
		FastRowCollection Rows { get; }
	}

	public interface IFastDataAdapter : IDisposable
	{
		IEnumerable<IFastTable> Fill();
	}

	public class FastColumn
	{
		public FastColumn(string name, Type type, string caption)
		{
			ColumnName = name;
			DataType = type;
			Caption = caption;
		}

		public string ColumnName { get; internal set; }
		public Type DataType { get; }
		public string Caption { get; set; }
		public Hashtable ExtendedProperties { get; } = new Hashtable();
	}

	public class FastColumnCollection : IEnumerable<FastColumn>
	{
		private readonly FastTable table;
		private readonly List<FastColumn> columns = new List<FastColumn>();

		internal FastColumnCollection(FastTable table)
		{
			this.table = table;
		}

		public int Count { get { lock (table.SyncRoot) return columns.Count; } }
		public FastColumn this[int index] { get { lock (table.SyncRoot) return index >= 0 && index < columns.Count ? columns[index] : null; } }
		public FastColumn this[string name] { get { lock (table.SyncRoot) { int i = IndexOf(name); return i < 0 ? null : columns[i]; } } }

		public int IndexOf(string name)
		{
			lock (table.SyncRoot) return columns.FindIndex(c => c.ColumnName == name);
		}

		public int IndexOf(FastColumn column)
		{
			lock (table.SyncRoot) return columns.IndexOf(column);
		}

		public FastColumn Add(FastColumn column)
		{
			Insert(Count, column);
			return column;
		}

		public FastColumn Add(string name, Type type, string caption)
		{
			return Add(new FastColumn(name, type, caption));
		}

		/// <summary>A repeated name gets a numbered suffix; existing rows get an empty slot.</summary>
		public void Insert(int index, FastColumn column)
		{
			lock (table.SyncRoot)
			{
				string name = column.ColumnName ?? string.Empty;
				for (int n = 1; IndexOf(name) >= 0; n++) name = column.ColumnName + "_" + n;
				column.ColumnName = name;
				columns.Insert(index, column);
				table.InsertSlot(index);
			}
			table.Post(new ListChangedEventArgs(ListChangedType.PropertyDescriptorAdded, -1));
		}

		public IEnumerator<FastColumn> GetEnumerator()
		{
			lock (table.SyncRoot) return new List<FastColumn>(columns).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	public class FastRow
	{
		internal object[] values;

		internal FastRow(FastTable table, object[] values)
		{
			Table = table;
			this.values = values;
		}

		public FastTable Table { get; }

		public object[] ItemArray { get { lock (Table.SyncRoot) return (object[])values.Clone(); } }

		public object this[int index]
		{
			get { lock (Table.SyncRoot) return values[index]; }
			set { lock (Table.SyncRoot) values[index] = value; }
		}

		public object this[string name]
		{
			get { return this[Table.Columns.IndexOf(name)]; }
			set { this[Table.Columns.IndexOf(name)] = value; }
		}

		public object this[FastColumn column]
		{
			get { return this[Table.Columns.IndexOf(column)]; }
			set { this[Table.Columns.IndexOf(column)] = value; }
		}
	}

	public class FastRowCollection : IEnumerable<FastRow>
	{
		private readonly FastTable table;
		internal readonly List<FastRow> rows = new List<FastRow>();

		internal FastRowCollection(FastTable table)
		{
			this.table = table;
		}

		public int Count { get { lock (table.SyncRoot) return rows.Count; } }
		public FastRow this[int index] { get { lock (table.SyncRoot) return rows[index]; } }

		public IEnumerator<FastRow> GetEnumerator()
		{
			lock (table.SyncRoot) return new List<FastRow>(rows).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	/// <summary>
	/// Rows are added from worker threads while a grid reads the table, so every access locks, and
	/// ListChanged is always posted: to the synchronization context current at creation, else to
	/// the thread pool.
	/// </summary>
	public class FastTable : IFastTable, IBindingList, ITypedList
	{
		private readonly SynchronizationContext context = SynchronizationContext.Current;

		public FastTable()
		{
			Columns = new FastColumnCollection(this);
			Rows = new FastRowCollection(this);
		}

		public FastColumnCollection Columns { get; }
		public FastRowCollection Rows { get; }
		public object SyncRoot { get; } = new object();

		public event ListChangedEventHandler ListChanged;

		public FastRow AddRowAccepted(object[] values)
		{
			FastRow row;
			int index;
			lock (SyncRoot)
			{
				object[] slots = new object[Columns.Count];
				Array.Copy(values, slots, Math.Min(values.Length, slots.Length));
				row = new FastRow(this, slots);
				Rows.rows.Add(row);
				index = Rows.rows.Count - 1;
			}
			Post(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
			return row;
		}

		internal void InsertSlot(int index)
		{
			foreach (FastRow row in Rows.rows)
			{
				List<object> values = new List<object>(row.values);
				values.Insert(index, null);
				row.values = values.ToArray();
			}
		}

		internal void Post(ListChangedEventArgs args)
		{
			SendOrPostCallback raise = delegate { ListChanged?.Invoke(this, args); };
			if (context != null) context.Post(raise, null);
			else ThreadPool.QueueUserWorkItem(state => raise(state));
		}

		public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
		{
			List<PropertyDescriptor> properties = new List<PropertyDescriptor>();
			foreach (FastColumn column in Columns) properties.Add(new ColumnDescriptor(column));
			return new PropertyDescriptorCollection(properties.ToArray());
		}

		public string GetListName(PropertyDescriptor[] listAccessors) { return string.Empty; }

		public void Dispose()
		{
			ListChanged = null;
		}

		private class ColumnDescriptor : PropertyDescriptor
		{
			private readonly FastColumn column;

			// Columns of the host's own types, not plain system values, are not shown by a grid.
			public ColumnDescriptor(FastColumn column) : base(column.ColumnName, column.DataType.Namespace == "System" ? null : new Attribute[] { BrowsableAttribute.No })
			{
				this.column = column;
			}

			public override string DisplayName { get { return column.Caption; } }
			public override Type ComponentType { get { return typeof(FastRow); } }
			public override bool IsReadOnly { get { return false; } }
			public override Type PropertyType { get { return column.DataType; } }
			public override bool CanResetValue(object component) { return false; }
			public override object GetValue(object component) { return ((FastRow)component)[column]; }
			public override void ResetValue(object component) { }
			public override void SetValue(object component, object value) { ((FastRow)component)[column] = value; }
			public override bool ShouldSerializeValue(object component) { return false; }
		}

		#region IList over the rows
		public object this[int index] { get { return Rows[index]; } set { throw new NotSupportedException(); } }
		public int Count { get { return Rows.Count; } }
		public bool IsReadOnly { get { return true; } }
		public bool IsFixedSize { get { return false; } }
		public bool IsSynchronized { get { return true; } }
		public bool AllowNew { get { return false; } }
		public bool AllowEdit { get { return true; } }
		public bool AllowRemove { get { return false; } }
		public bool SupportsChangeNotification { get { return true; } }
		public bool SupportsSearching { get { return false; } }
		public bool SupportsSorting { get { return false; } }
		public bool IsSorted { get { return false; } }
		public PropertyDescriptor SortProperty { get { return null; } }
		public ListSortDirection SortDirection { get { return ListSortDirection.Ascending; } }
		public bool Contains(object value) { return IndexOf(value) >= 0; }
		public int IndexOf(object value) { lock (SyncRoot) return Rows.rows.IndexOf(value as FastRow); }
		public void CopyTo(Array array, int index) { lock (SyncRoot) ((ICollection)Rows.rows).CopyTo(array, index); }
		public IEnumerator GetEnumerator() { return Rows.GetEnumerator(); }
		public int Add(object value) { throw new NotSupportedException(); }
		public void Clear() { throw new NotSupportedException(); }
		public void Insert(int index, object value) { throw new NotSupportedException(); }
		public void Remove(object value) { throw new NotSupportedException(); }
		public void RemoveAt(int index) { throw new NotSupportedException(); }
		public object AddNew() { throw new NotSupportedException(); }
		public void AddIndex(PropertyDescriptor property) { }
		public void ApplySort(PropertyDescriptor property, ListSortDirection direction) { throw new NotSupportedException(); }
		public int Find(PropertyDescriptor property, object key) { return -1; }
		public void RemoveIndex(PropertyDescriptor property) { }
		public void RemoveSort() { }
		#endregion
	}
}
