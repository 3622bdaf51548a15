// Stand-in for UIKit's table views and nibs: the table asks its source for every row at once and keeps the
// cells as subviews (stacked), so the phone can read and tap them; cells from a UINib come from the nib loader.
using System;
using System.Collections.Generic;
using System.Linq;
using Foundation;
using CoreGraphics;

namespace UIKit
{
	public class UINib : NSObject
	{
		UINib(string name) { Name = name; }
		public string Name { get; }
		public static UINib FromName(string name, NSBundle bundleOrNil) { return new UINib(name); }
		/// <summary>The nib's top-level objects: one view of the class the xib (or its name) says.</summary>
		public virtual NSObject[] Instantiate(NSObject ownerOrNil, NSDictionary optionsOrNil)
		{
			// The owner is ignored here; UIKit connects the nib's File's Owner outlets and actions
			// to it.
			return new NSObject[] { NibLoader.LoadView(Name) };
		}
	}

	public class UITableViewCell : UIView
	{
		UILabel textLabel, detailLabel;
		UIImageView imageView;
		UIView contentView;

		public UITableViewCell() : this(UITableViewCellStyle.Default, (string)null) { }
		public UITableViewCell(CGRect frame) : base(frame) { }
		public UITableViewCell(IntPtr handle) : base(handle) { }
		public UITableViewCell(UITableViewCellStyle style, string reuseIdentifier) : base(new CGRect(0, 0, 320, 44)) { Style = style; ReuseIdentifier = reuseIdentifier; }
		public UITableViewCell(UITableViewCellStyle style, NSString reuseIdentifier) : this(style, (string)reuseIdentifier) { }

		public UITableViewCellStyle Style { get; }
		public virtual string ReuseIdentifier { get; internal set; }
		public virtual UIView ContentView
		{
			get
			{
				if (contentView == null) { contentView = new UIView(Bounds); base.AddSubview(contentView); }
				return contentView;
			}
		}
		public virtual UILabel TextLabel { get { if (textLabel == null) ContentView.AddSubview(textLabel = new UILabel(new CGRect(15, 0, 290, 44))); return textLabel; } }
		public virtual UILabel DetailTextLabel
		{
			get
			{
				if (detailLabel == null && Style != UITableViewCellStyle.Default) ContentView.AddSubview(detailLabel = new UILabel(new CGRect(15, 22, 290, 22)));
				return detailLabel;
			}
		}
		public virtual UIImageView ImageView { get { if (imageView == null) ContentView.AddSubview(imageView = new UIImageView(new CGRect(0, 0, 44, 44))); return imageView; } }
		public virtual UITableViewCellSelectionStyle SelectionStyle { get; set; } = UITableViewCellSelectionStyle.Blue;
		public virtual UITableViewCellAccessory Accessory { get; set; }
		public virtual UIView AccessoryView { get; set; }
		public virtual UIView BackgroundView { get; set; }
		public virtual UIView SelectedBackgroundView { get; set; }
		public virtual bool Selected { get; set; }
		public virtual UIEdgeInsets SeparatorInset { get; set; }
		public virtual void PrepareForReuse() { }
		public virtual void SetSelected(bool selected, bool animated) { Selected = selected; }
	}

	public class UITableViewSource : UIScrollViewDelegate
	{
		public UITableViewSource() { }
		public UITableViewSource(IntPtr handle) { }
		public virtual nint NumberOfSections(UITableView tableView) { return 1; }
		public virtual nint RowsInSection(UITableView tableview, nint section) { return 0; }
		public virtual UITableViewCell GetCell(UITableView tableView, NSIndexPath indexPath) { return null; }
		public virtual nfloat GetHeightForRow(UITableView tableView, NSIndexPath indexPath) { return tableView.RowHeight; }
		public virtual nfloat GetHeightForHeader(UITableView tableView, nint section) { return 0; }
		public virtual nfloat GetHeightForFooter(UITableView tableView, nint section) { return 0; }
		public virtual UIView GetViewForHeader(UITableView tableView, nint section) { return null; }
		public virtual UIView GetViewForFooter(UITableView tableView, nint section) { return null; }
		public virtual string TitleForHeader(UITableView tableView, nint section) { return null; }
		public virtual void RowSelected(UITableView tableView, NSIndexPath indexPath) { }
		public virtual void RowDeselected(UITableView tableView, NSIndexPath indexPath) { }
		public virtual void WillDisplay(UITableView tableView, UITableViewCell cell, NSIndexPath indexPath) { }
		public virtual bool CanEditRow(UITableView tableView, NSIndexPath indexPath) { return false; }
		public virtual void CommitEditingStyle(UITableView tableView, UITableViewCellEditingStyle editingStyle, NSIndexPath indexPath) { }
	}

	public class UITableView : UIScrollView
	{
		UITableViewSource source;
		readonly Dictionary<string, UINib> nibs = new Dictionary<string, UINib>();
		readonly Dictionary<string, Type> classes = new Dictionary<string, Type>();
		readonly List<(NSIndexPath Path, UITableViewCell Cell)> rows = new List<(NSIndexPath, UITableViewCell)>();
		bool reloadPosted;

		public UITableView() { }
		public UITableView(CGRect frame) : base(frame) { }
		public UITableView(IntPtr handle) : base(handle) { }
		public UITableView(CGRect frame, UITableViewStyle style) : base(frame) { Style = style; }

		public UITableViewStyle Style { get; }
		public virtual nfloat RowHeight { get; set; } = 44;
		public virtual nfloat EstimatedRowHeight { get; set; }
		public virtual nfloat SectionHeaderHeight { get; set; }
		public virtual nfloat SectionFooterHeight { get; set; }
		public virtual UITableViewCellSeparatorStyle SeparatorStyle { get; set; } = UITableViewCellSeparatorStyle.SingleLine;
		public virtual UIColor SeparatorColor { get; set; }
		public virtual UIEdgeInsets SeparatorInset { get; set; }
		public virtual UIView TableHeaderView { get; set; }
		public virtual UIView TableFooterView { get; set; }
		public virtual UIView BackgroundView { get; set; } = new UIView();
		public virtual bool AllowsSelection { get; set; } = true;
		public virtual bool Editing { get; set; }
		internal override UIScrollViewDelegate Listener { get { return (UIScrollViewDelegate)source ?? Delegate; } }

		/// <summary>Setting the source lays the rows out on the next turn of the main loop.</summary>
		public virtual UITableViewSource Source
		{
			get { return source; }
			set
			{
				source = value;
				if (reloadPosted) return;
				reloadPosted = true;
				MainLoop.Post(() => { if (reloadPosted) ReloadData(); });
			}
		}
		public virtual NSObject WeakDataSource { get; set; }

		public virtual void RegisterNibForCellReuse(UINib nib, string reuseIdentifier) { nibs[reuseIdentifier] = nib; }
		public virtual void RegisterNibForCellReuse(UINib nib, NSString reuseIdentifier) { nibs[reuseIdentifier] = nib; }
		public virtual void RegisterClassForCellReuse(Type cellType, string reuseIdentifier) { classes[reuseIdentifier] = cellType; }
		public virtual void RegisterClassForCellReuse(Type cellType, NSString reuseIdentifier) { classes[reuseIdentifier] = cellType; }

		/// <summary>A new cell from the nib or class registered for the identifier; null when none is registered.</summary>
		public virtual UITableViewCell DequeueReusableCell(string identifier)
		{
			UINib nib; Type type; UITableViewCell cell = null;
			if (identifier != null && nibs.TryGetValue(identifier, out nib)) cell = nib.Instantiate(null, null)[0] as UITableViewCell;
			else if (identifier != null && classes.TryGetValue(identifier, out type)) cell = (UITableViewCell)ObjC.Create(type, UITableViewCellStyle.Default, identifier);
			if (cell != null) cell.ReuseIdentifier = identifier;
			return cell;
		}
		public virtual UITableViewCell DequeueReusableCell(NSString identifier) { return DequeueReusableCell((string)identifier); }
		/// <summary>
		/// UIKit throws in this overload when no nib or class is registered for the identifier;
		/// here null comes back.
		/// </summary>
		public virtual UITableViewCell DequeueReusableCell(string identifier, NSIndexPath indexPath) { return DequeueReusableCell(identifier); }
		public virtual UITableViewCell DequeueReusableCell(NSString identifier, NSIndexPath indexPath) { return DequeueReusableCell((string)identifier); }

		/// <summary>Asks the source for every row now and stacks the cells as subviews.</summary>
		public virtual void ReloadData()
		{
			reloadPosted = false;
			foreach (var r in rows) r.Cell?.RemoveFromSuperview();
			rows.Clear();
			if (source == null) return;
			nfloat y = TableHeaderView?.Frame.Height ?? 0;
			var sections = source.NumberOfSections(this);
			for (nint s = 0; s < sections; s++)
			{
				var n = source.RowsInSection(this, s);
				for (nint r = 0; r < n; r++)
				{
					var path = NSIndexPath.FromRowSection(r, s);
					// Section header and footer views and heights from the source are not placed
					// here, unlike in UIKit.
					var cell = source.GetCell(this, path);
					rows.Add((path, cell));
					if (cell == null) continue;
					var h = source.GetHeightForRow(this, path);
					cell.Frame = new CGRect(0, y, Frame.Width, h);
					y += h;
					AddSubview(cell);
					source.WillDisplay(this, cell, path);
				}
			}
			ContentSize = new CGSize(Frame.Width, y + (TableFooterView?.Frame.Height ?? 0));
		}
		internal void EnsureLoaded() { if (reloadPosted) ReloadData(); }

		/// <summary>
		/// Every loaded cell is listed, on screen or not, unlike UIKit, which gives only the cells
		/// in view.
		/// </summary>
		public virtual UITableViewCell[] VisibleCells { get { return rows.Where(r => r.Cell != null).Select(r => r.Cell).ToArray(); } }
		public virtual NSIndexPath[] IndexPathsForVisibleRows { get { return rows.Select(r => r.Path).ToArray(); } }
		public virtual UITableViewCell CellAt(NSIndexPath ns)
		{
			// Any loaded row yields its cell here, whereas UIKit gives null for a row that is off
			// screen.
			foreach (var r in rows) if (r.Path.Row == ns.Row && r.Path.Section == ns.Section) return r.Cell;
			return null;
		}
		public virtual NSIndexPath IndexPathForCell(UITableViewCell cell) { foreach (var r in rows) if (r.Cell == cell) return r.Path; return null; }
		public virtual NSIndexPath IndexPathForSelectedRow { get; private set; }
		/// <summary>
		/// Only the path is stored; UIKit also marks the cell selected and scrolls by the given
		/// position.
		/// </summary>
		public virtual void SelectRow(NSIndexPath indexPath, bool animated, UITableViewScrollPosition scrollPosition) { IndexPathForSelectedRow = indexPath; }
		public virtual void DeselectRow(NSIndexPath indexPath, bool animated) { IndexPathForSelectedRow = null; }
		public virtual void ScrollToRow(NSIndexPath indexPath, UITableViewScrollPosition atScrollPosition, bool animated)
		{
			var c = CellAt(indexPath);
			if (c != null) SetContentOffset(new CGPoint(0, c.Frame.Y), animated);
		}
		/// <summary>
		/// These four rebuild the whole table; UIKit changes only the named rows or sections, and
		/// there InsertRows or DeleteRows throw when the source's new row count does not match.
		/// </summary>
		public virtual void ReloadRows(NSIndexPath[] atIndexPaths, UITableViewRowAnimation withRowAnimation) { ReloadData(); }
		public virtual void ReloadSections(NSIndexSet sections, UITableViewRowAnimation withRowAnimation) { ReloadData(); }
		public virtual void InsertRows(NSIndexPath[] atIndexPaths, UITableViewRowAnimation withRowAnimation) { ReloadData(); }
		public virtual void DeleteRows(NSIndexPath[] atIndexPaths, UITableViewRowAnimation withRowAnimation) { ReloadData(); }
		/// <summary>
		/// There is no batching here, because each change inside the block has already reloaded the
		/// table.
		/// </summary>
		public virtual void BeginUpdates() { }
		public virtual void EndUpdates() { }

		/// <summary>What tapping a row does: select it and tell the source.</summary>
		internal void Tap(UITableViewCell cell)
		{
			var path = IndexPathForCell(cell);
			// The previously selected row gets no RowDeselected and no cell is marked selected,
			// unlike UIKit's single-selection tap.
			if (path == null || source == null || !AllowsSelection) return;
			IndexPathForSelectedRow = path;
			source.RowSelected(this, path);
		}
	}
}
