/*
 * Represents one tree-grid row: its cell strings, a Name used for lookup and equality, a node
 * type, and optional links to a ListViewItem and a FileSource. Its children live in a
 * TreeGridItemCollection created on first access, which sets each child's Owner, Parent and Index.
 * Level is computed by walking Parent links. The expansion state is stored on the item and
 * mirrored to the view's Checked flag whenever a View is attached.
 */
using System.Diagnostics;
using System.Windows.Forms;

using Sims4TrayImporter.CCTracking;

namespace Sims4TrayImporter.Dialogs.Controls
{
    [DebuggerDisplay(@"{Name}")]
    internal class TreeGridItemEx
    {
        /// <summary>
        /// Created only by the Children getter; Count, IsExpandable and the int indexer read it
        /// without creating it.
        /// </summary>
        private TreeGridItemCollection _children;
        private bool _expanded;
        private NodeType _nodeType;
        private object _tag;
        private FileSource _fileSource;

        public TreeGridItemEx() { }

        /// <summary>
        /// The array and SharedValueRef overloads wrap their argument in a new SharedValue. A
        /// shared SharedValueRef is still seen by other rows, while the SharedValue overload stores
        /// the given instance itself.
        /// </summary>
        public TreeGridItemEx(params string[] values)
        {
            Values = new SharedValue(values);
        }

        public TreeGridItemEx(SharedValueRef values)
        {
            Values = new SharedValue(values);
        }

        public TreeGridItemEx(SharedValue values)
        {
            Values = values;
        }

        public string Name { get; set; }
        public int Index { get; internal set; }
        public SharedValue Values { get; set; }

        public bool IsExpanded
        {
            // When a View is attached, its Checked state takes precedence over the stored flag.
            get
            {
                if (View == null)
                {
                    return _expanded;
                }
                return View.Checked;
            }
            // The flag is always stored; the View is written only when its Checked differs, so
            // repeated sets cause no extra writes.
            set
            {
                if (value != _expanded)
                {
                    _expanded = value;
                }
                if (View != null && View.Checked != value)
                {
                    View.Checked = value;
                }
            }
        }

        public bool IsExpandable => Count > 0;
        public object Tag
        {
            get
            {
                return _tag;
            }
            set
            {
                _tag = value;
                // Only the first FileSource passed in as a Tag is captured; later tags leave it as
                // it is, though the FileSource setter can still replace it.
                if (_fileSource == null)
                {
                    if (value is FileSource source)
                    {
                        _fileSource = source;
                    }
                }
            }
        }

        public FileSource FileSource { get => _fileSource; set => _fileSource = value; }

        public TreeGridItemEx this[int index] => _children[index];

        public TreeGridItemCollection Owner { get; internal set; }

        public TreeGridItemEx Parent { get; internal set; }

        public TreeGridItemCollection Children
        {
            get
            {
                if (_children == null)
                {
                    _children = new TreeGridItemCollection(this);
                }
                return _children;
            }
        }
        public int Count => _children?.Count ?? 0;
        /// <summary>
        /// Example: an item with no Parent is level 0, and its child is level 1, because a null
        /// Parent makes the sum null and ?? yields 0.
        /// </summary>
        public int Level => Parent?.Level + 1 ?? 0;
        public int TotalVisibleItemCount { get; }
        public TreeGridItemEx Group { get; }
        public NodeType NodeType
        {
            get
            {
                return _nodeType;
            }
            set
            {
                _nodeType = value;
            }
        }

        /// <summary>
        /// Each Is* setter changes the node type only when given true; assigning false leaves the
        /// type as it is.
        /// </summary>
        public bool IsFile
        {
            get
            {
                return _nodeType == NodeType.File;
            }
            set
            {
                if (value)
                {
                    _nodeType = NodeType.File;
                }
            }
        }
        public bool IsItem
        {
            get
            {
                return _nodeType == NodeType.Item;
            }
            set
            {
                if (value)
                {
                    _nodeType = NodeType.Item;
                }
            }
        }
        public bool IsNode
        {
            get
            {
                return _nodeType == NodeType.Node;
            }
            set
            {
                if (value)
                {
                    _nodeType = NodeType.Node;
                }
            }
        }
        public bool IsGroup
        {
            get
            {
                return _nodeType == NodeType.Group;
            }
            set
            {
                if (value)
                {
                    _nodeType = NodeType.Group;
                }
            }
        }

        public bool IsCloned { get; set; }
        public bool IsClone { get; set; }
        public bool IsDuplicated { get; set; }
        public bool IsDuplicate { get; set; }
        public bool IsBroken { get; set; }
        public int? Priority { get; set; }
        public PriorityHint PriorityHint { get; set; }
        public PriorityHint TimestampHint { get; set; }
        public PriorityHint SizeHint { get; set; }
        public ListViewItem View { get; set; }

        /// <summary>
        /// Equality and hashing use only Name, so two items with the same Name are equal; null
        /// names hash to 0 and are equal to each other.
        /// </summary>
        public override int GetHashCode()
        {
            if (Name == null)
            {
                return 0;
            }
            return Name.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return obj is TreeGridItemEx item && Name == item.Name;
        }
    }
}
