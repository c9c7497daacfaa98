/*
 * Keeps a tri-state checkbox tree in sync with a list of checked data items. A derived control
 * builds TreeNode and LeafNode objects and passes them to Init, which links parents, binds the
 * roots to a TreeView and copies the list onto the leaves. Checking a node cascades down to its
 * children and rolls a checked, unchecked or mixed state up through its parents, while leaf
 * notifications add or remove data in CheckedItems. A flag stops leaf handlers from writing back
 * while the list is copied onto the leaves.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Lantavex.Entity;

namespace Csbehere.CommonControls
{
	public class TreePropertyChangedEventArgs<T> : PropertyChangedEventArgs
	{
		public TreePropertyChangedEventArgs(string propertyName, List<T> senders) : base(propertyName)
		{
			this.Leaves = senders;
		}

		public List<T> Leaves { get; private set; }

	}

	internal class TreeNode : TreeNodeAnc
	{

		public TreeNode()
		{
		}
		public virtual IEnumerable<TreeNodeAnc> children
		{
			get;
			set;
		}

		public virtual IEnumerable<TreeNodeAnc> VisibleChildren
		{
			get { return children; }
		}


		private ISuppressable _checkedLeavesCollection;
		public ISuppressable CheckedLeavesCollection
		{
			get { return _checkedLeavesCollection; }
			set
			{
				_checkedLeavesCollection = value;
				if (this.parent != null)
				{
					parent.CheckedLeavesCollection = value;
				}
			}
		}

		protected override void SetChecked(bool? value)
		{
			_ischecked = value;

			// The collection is told which kind of change to hold back before the cascade, and
			// FireChangedEvents releases it after notification. A null value is rejected because
			// only the roll-up computes a mixed state.
			if (value == true)
			{
				CheckedLeavesCollection?.SuppressChangedEvents(NotifyCollectionChangedAction.Add);
			}
			else if (value == false)
			{
				CheckedLeavesCollection?.SuppressChangedEvents(NotifyCollectionChangedAction.Remove);
			}
			else throw new InvalidOperationException("Unexpected indeterminate state.");

			parent?.UpdateCheckToChildren();

			if (value != null)
				{
					CheckChildren();
				}

			NotifyIsCheckedChanged();
			CheckedLeavesCollection?.FireChangedEvents();
		}

		/// <summary>
		///   recursively update the nodes up on change
		/// </summary>
		internal void UpdateCheckToChildren()
		{
			// The result is mixed (null) when children disagree or any child is mixed, true when
			// all are checked and false when all are unchecked. For example, children true and
			// false give null. A node with no visible children throws.
			bool? check = VisibleChildren.Any(c => c.IsChecked == null || c.IsChecked.Value)
				? (VisibleChildren.Any(c => c.IsChecked == null || !c.IsChecked.Value) ? null : (bool?)true)
				: VisibleChildren.Any(c => c.IsChecked == null || !c.IsChecked.Value) ? (bool?)false : throw new InvalidOperationException("No children present?");

			if (check != _ischecked)
			{
				_ischecked = check;
				parent?.UpdateCheckToChildren();
				NotifyIsCheckedChanged();
			}
		}

		internal override void CheckChildren()
		{
			foreach (TreeNodeAnc c in VisibleChildren)
			{
				// Children are set through the field rather than SetChecked, so no roll-up runs
				// for each child. Each changed child recurses first and then notifies.
				if (c._ischecked != _ischecked)
				{
					c._ischecked = IsChecked;
					c.CheckChildren();
					c.NotifyIsCheckedChanged();
				}
			}

		}

		internal override void FillParents()
		{
			// Parent links must exist before any check change, because both the roll-up and the
			// collection propagation walk them.
			foreach (TreeNodeAnc child in children)
			{
				child.parent = this;
				child.FillParents();
			}
		}
	}

	public class LeafNode<T> : TreeNodeAnc where T : IKeyEquatable<T>
	{

		public T data
		{
			get;
			set;
		}

		protected override void SetChecked(bool? value)
		{
			_ischecked = value;
			parent?.UpdateCheckToChildren();
			NotifyIsCheckedChanged();
		}

		public CheckBoxTree<T> tree
		{
			set
			{
				// Each assignment attaches another handler bound to that tree; the property is
				// write-only.
				PropertyChanged += (s, e) => {
					// Every property change of the leaf, outside a sync from the list, is treated as
					// a check change and adds or removes its data; duplicates or missing entries throw.
					if (value.syncingLeaves) return;
					if (IsChecked.Value)
					{
						if (value.CheckedItems.Count(r => r.KeyEquals(data)) != 0)
						{
							throw new InvalidOperationException("Checked items already contains the data");
						}
						value.CheckedItems.Add(data);
					}
					else
					{
						value.CheckedItems.Remove(value.CheckedItems.Single(r => r.KeyEquals(data)));
					}
				};
			}
		}


		internal override void CheckChildren()
		{
			//NOP
		}

		internal override void FillParents()
		{
			//NOP
		}
	}

	public abstract class CheckBoxTree<T> : UserControl where T : IKeyEquatable<T>
	{

		public CheckBoxTree()
		{
			// Loaded can fire more than once, so the tree is built only while no leaves have been
			// stored.
			this.Loaded += (s,e) =>
			{
				if (leaves == null)
				{
					CreateTree();
				}
			};
		}

		protected IEnumerable<LeafNode<T>> leaves;

		internal bool syncingLeaves;

		protected abstract void CreateTree();

		/// <summary>
		/// Parents are filled first so the sync at the end can reach leaf parents and roll their
		/// states up.
		/// </summary>
		internal void Init(IEnumerable<TreeNode> rootnodes, IEnumerable<LeafNode<T>> leaves, TreeView tree)
		{
			foreach (TreeNode c in rootnodes)
			{
				c.FillParents();
			}
			this.leaves = leaves;
			tree.ItemsSource = rootnodes;
			UpdateTreeCheckboxes();
		}

		#region CheckedItems DP
		public SuppressableObservableCollection<T> CheckedItems
		{
			get { return (SuppressableObservableCollection<T>)GetValue(CheckedItemsProperty); }
			set { SetValue(CheckedItemsProperty, value); }
		}

		// Using a DependencyProperty as the backing store for CheckedItems.  This enables animation, styling, binding, etc...
		public static readonly DependencyProperty CheckedItemsProperty =
			DependencyProperty.Register("CheckedItems", typeof(SuppressableObservableCollection<T>), typeof(CheckBoxTree<T>), new FrameworkPropertyMetadata() { PropertyChangedCallback = CheckedItemsChanged });

		private static void CheckedItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((CheckBoxTree<T>)d).UpdateTreeCheckboxes();
		}
		#endregion

		/// <summary>
		/// Sets leaf fields directly and notifies them while the CheckedItems handlers are
		/// skipped, so they do not run while it syncs from the list.
		/// </summary>
		private void UpdateTreeCheckboxes()
		{
			// Runs from both Init and CheckedItems changes and does nothing until both are set, so
			// either order of setup ends in one sync.
			if (CheckedItems != null && leaves != null)
			{
				foreach (LeafNode<T> l in leaves)
				{
					// A leaf is checked when exactly one item key-matches its data; two or more
					// matches throw.
					switch (CheckedItems.Count(r => r.KeyEquals(l.data)))
					{
						case 0:
							l._ischecked = false;
							break;
						case 1:
							l._ischecked = true;
							break;
						default:
							throw new Exception("CheckedItems contain one item more times?!");
					}
				}
				syncingLeaves = true;
				// The finally block clears the flag even if a notification throws, so later user
				// checks still reach CheckedItems.
				try
				{
					foreach (LeafNode<T> l in leaves)
					{
						l.NotifyIsCheckedChanged();
					}
				}
				finally
				{
					syncingLeaves = false;
				}
				// Each distinct leaf parent recomputes its state, climbing further when it
				// changes. It also receives the list, which its setter passes on to every
				// ancestor.
				foreach (TreeNode k in leaves.Select(l => l.parent).Distinct())
				{
					k.UpdateCheckToChildren();
					k.CheckedLeavesCollection = CheckedItems;
				}
			}
		}

	}
}
