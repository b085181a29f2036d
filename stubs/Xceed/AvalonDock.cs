// Stand-in for Xceed AvalonDock (Xceed.Wpf.AvalonDock, .Layout): the docking manager of the main window and its
// layout model. The layout is a plain object tree (root, one document pane, the right side with its anchor groups,
// and the contents in them). The manager shows every content of its layout as a tab of one TabControl, with a close
// button; there is no dragging, splitting, floating window or auto-hide: floating only marks a content and keeps its
// floating bounds.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Xceed.Wpf.AvalonDock.Layout;

namespace Xceed.Wpf.AvalonDock
{
    /// <summary>
    /// The docking area. Shows each content of its layout (document pane and right-side groups, floating ones too) as
    /// a tab headed by the content's title and a close button that closes the content; the tabs follow the layout,
    /// and the selected tab and the layout's active content follow each other.
    /// </summary>
    public class DockingManager : Control
    {
        private readonly TabControl tabs = new TabControl();
        private LayoutRoot layout;

        public DockingManager()
        {
            AddVisualChild(tabs);
            tabs.SelectionChanged += Tabs_SelectionChanged;
        }

        public LayoutRoot Layout
        {
            get { return layout; }
            set
            {
                if (layout != null)
                {
                    layout.Updated -= Layout_Updated;
                    layout.PropertyChanged -= Layout_PropertyChanged;
                }
                layout = value;
                if (layout != null)
                {
                    layout.Updated += Layout_Updated;
                    layout.PropertyChanged += Layout_PropertyChanged;
                }
                ShowLayout();
            }
        }

        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        protected override Visual GetVisualChild(int index)
        {
            return tabs;
        }

        private void Layout_Updated(object sender, EventArgs e)
        {
            ShowLayout();
        }

        private void Layout_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SelectActive();
        }

        /// <summary>Drops the tabs of contents no longer in the layout and gives each content a tab, in layout order.</summary>
        private void ShowLayout()
        {
            List<LayoutContent> contents = layout == null ? new List<LayoutContent>() : layout.Descendents().OfType<LayoutContent>().ToList();
            foreach (TabItem gone in tabs.Items.Cast<TabItem>().Where(t => !contents.Contains(t.Tag)).ToList())
            {
                // The view leaves the tab first, so the tab of a reloaded content can show it.
                gone.Content = null;
                tabs.Items.Remove(gone);
            }
            foreach (LayoutContent content in contents)
            {
                TabItem tab = tabs.Items.Cast<TabItem>().FirstOrDefault(t => t.Tag == content);
                if (tab == null)
                {
                    Button close = new Button() { Content = "x", Margin = new Thickness(6, 0, 0, 0), Padding = new Thickness(3, 0, 3, 0) };
                    close.Click += (s, e) => content.Close();
                    StackPanel header = new StackPanel() { Orientation = Orientation.Horizontal };
                    header.Children.Add(new TextBlock());
                    header.Children.Add(close);
                    tab = new TabItem() { Header = header, Tag = content };
                    tabs.Items.Add(tab);
                }
                ((TextBlock)((StackPanel)tab.Header).Children[0]).Text = content.Title;
                tab.Content = content.Content;
            }
            SelectActive();
        }

        /// <summary>Selects the tab of the layout's active content, if there is one.</summary>
        private void SelectActive()
        {
            TabItem active = tabs.Items.Cast<TabItem>().FirstOrDefault(t => layout != null && t.Tag == layout.ActiveContent);
            if (active != null)
            {
                tabs.SelectedItem = active;
            }
        }

        private void Tabs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selectors inside the views raise the same event through the tabs.
            LayoutContent content = tabs.SelectedItem == null ? null : (LayoutContent)((TabItem)tabs.SelectedItem).Tag;
            if (e.OriginalSource == tabs && content != null && layout != null && content.Root == layout)
            {
                layout.ActiveContent = content;
            }
        }
    }
}

namespace Xceed.Wpf.AvalonDock.Layout
{
    /// <summary>A node of the layout tree.</summary>
    public abstract class LayoutElement
    {
        internal LayoutElement Parent { get; set; }

        internal LayoutRoot Root
        {
            get
            {
                LayoutElement e = this;
                while (e.Parent != null)
                {
                    e = e.Parent;
                }
                return e as LayoutRoot;
            }
        }

        internal virtual IEnumerable<LayoutElement> ChildElements
        {
            get { return Enumerable.Empty<LayoutElement>(); }
        }

        internal virtual void RemoveChild(LayoutElement child)
        {
        }

        /// <summary>Takes the element out of the element that holds it.</summary>
        internal void Detach()
        {
            if (Parent != null)
            {
                Parent.RemoveChild(this);
            }
        }
    }

    public static class Extensions
    {
        /// <summary>Every element below the given one, depth first, parents before their children.</summary>
        public static IEnumerable<LayoutElement> Descendents(this LayoutElement element)
        {
            foreach (LayoutElement child in element.ChildElements)
            {
                yield return child;
                foreach (LayoutElement below in child.Descendents())
                {
                    yield return below;
                }
            }
        }
    }

    /// <summary>An element with an ordered list of children; adding a child moves it out of its former parent.</summary>
    public abstract class LayoutGroup<T> : LayoutElement where T : LayoutElement
    {
        protected LayoutGroup()
        {
            Children = new ChildList(this);
        }

        public Collection<T> Children { get; private set; }

        internal override IEnumerable<LayoutElement> ChildElements
        {
            get { return Children; }
        }

        internal override void RemoveChild(LayoutElement child)
        {
            Children.Remove((T)child);
        }

        private class ChildList : Collection<T>
        {
            private readonly LayoutGroup<T> owner;

            public ChildList(LayoutGroup<T> owner)
            {
                this.owner = owner;
            }

            protected override void InsertItem(int index, T item)
            {
                item.Detach();
                base.InsertItem(index, item);
                item.Parent = owner;
                owner.Root?.OnUpdated();
            }

            protected override void RemoveItem(int index)
            {
                T item = this[index];
                LayoutRoot root = owner.Root;
                base.RemoveItem(index);
                item.Parent = null;
                if (root != null)
                {
                    root.OnElementRemoved();
                }
            }

            protected override void ClearItems()
            {
                while (Count > 0)
                {
                    RemoveItem(Count - 1);
                }
            }
        }
    }

    /// <summary>Top of the layout: the document pane and the right side.</summary>
    public class LayoutRoot : LayoutElement, INotifyPropertyChanged
    {
        private LayoutContent activeContent;

        public LayoutRoot()
        {
            DocumentPane = new LayoutDocumentPane() { Parent = this };
            RightSide = new LayoutAnchorSide() { Parent = this };
        }

        internal LayoutDocumentPane DocumentPane { get; private set; }

        public LayoutAnchorSide RightSide { get; private set; }

        /// <summary>The one active content of the layout (or null); setting it deactivates the former one.</summary>
        public LayoutContent ActiveContent
        {
            get { return activeContent; }
            set
            {
                if (activeContent == value)
                {
                    return;
                }
                LayoutContent former = activeContent;
                activeContent = value;
                if (former != null)
                {
                    former.IsActive = false;
                }
                if (value != null)
                {
                    value.IsActive = true;
                }
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("ActiveContent"));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Raised after an element has been taken out of the layout.</summary>
        public event EventHandler<LayoutElementEventArgs> ElementRemoved;

        /// <summary>Raised after an element has been put into or taken out of the layout, or a content's title or control changed.</summary>
        internal event EventHandler Updated;

        internal override IEnumerable<LayoutElement> ChildElements
        {
            get { return new LayoutElement[] { DocumentPane, RightSide }; }
        }

        internal void OnElementRemoved()
        {
            if (activeContent != null && activeContent.Root != this)
            {
                ActiveContent = null;
            }
            ElementRemoved?.Invoke(this, new LayoutElementEventArgs());
            OnUpdated();
        }

        internal void OnUpdated()
        {
            Updated?.Invoke(this, EventArgs.Empty);
        }
    }

    public class LayoutElementEventArgs : EventArgs
    {
    }

    /// <summary>The pane documents are docked in.</summary>
    public class LayoutDocumentPane : LayoutGroup<LayoutContent>
    {
    }

    /// <summary>A side of the layout; holds groups of auto-hidden anchorables.</summary>
    public class LayoutAnchorSide : LayoutGroup<LayoutAnchorGroup>
    {
    }

    /// <summary>A group of anchorables on a side.</summary>
    public class LayoutAnchorGroup : LayoutGroup<LayoutAnchorable>
    {
    }

    /// <summary>A content shown in the layout: its title, id, the control it shows, and its floating state.</summary>
    public abstract class LayoutContent : LayoutElement
    {
        private bool isActive;
        private string title;
        private object content;

        public string Title
        {
            get { return title; }
            set
            {
                title = value;
                Root?.OnUpdated();
            }
        }

        public string ContentId { get; set; }

        public object Content
        {
            get { return content; }
            set
            {
                content = value;
                Root?.OnUpdated();
            }
        }

        public ImageSource IconSource { get; set; }

        public double FloatingLeft { get; set; }
        public double FloatingTop { get; set; }
        public double FloatingWidth { get; set; }
        public double FloatingHeight { get; set; }
        public bool IsFloating { get; internal set; }

        /// <summary>Setting it true makes this the layout's active content.</summary>
        public bool IsActive
        {
            get { return isActive; }
            set
            {
                if (isActive == value)
                {
                    return;
                }
                isActive = value;
                LayoutRoot root = Root;
                if (root != null)
                {
                    if (value)
                    {
                        root.ActiveContent = this;
                    }
                    else if (root.ActiveContent == this)
                    {
                        root.ActiveContent = null;
                    }
                }
            }
        }

        public event EventHandler<CancelEventArgs> Closing;
        public event EventHandler Closed;

        /// <summary>Raises Closing; unless a handler cancels, takes the content out of the layout and raises Closed.</summary>
        public void Close()
        {
            CancelEventArgs args = new CancelEventArgs();
            Closing?.Invoke(this, args);
            if (args.Cancel)
            {
                return;
            }
            this.Detach();
            Closed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Marks the content floating, at its Floating* bounds.</summary>
        public void Float()
        {
            IsFloating = true;
        }

        /// <summary>Docks the content back, into the document pane.</summary>
        public void DockAsDocument()
        {
            IsFloating = false;
            LayoutRoot root = Root;
            if (root != null && !(Parent is LayoutDocumentPane))
            {
                root.DocumentPane.Children.Add(this);
            }
        }
    }

    public class LayoutDocument : LayoutContent
    {
    }

    public enum AnchorableShowStrategy
    {
        Right
    }

    /// <summary>A tool content that sits on a side of the layout.</summary>
    public class LayoutAnchorable : LayoutContent
    {
        public double AutoHideWidth { get; set; }

        /// <summary>Nothing in this model hides an anchorable (there is no Hide), so none is ever hidden.</summary>
        public bool IsHidden
        {
            get { return false; }
        }

        /// <summary>True while the anchorable is placed in a layout.</summary>
        public bool IsVisible
        {
            get { return Root != null && !IsHidden; }
        }

        /// <summary>Brings a hidden anchorable back; as none is ever hidden here, there is nothing to do.</summary>
        public void Show()
        {
        }

        /// <summary>Puts the anchorable into the manager's layout, on the side the strategy names.</summary>
        public void AddToLayout(DockingManager manager, AnchorableShowStrategy strategy)
        {
            LayoutAnchorSide side = manager.Layout.RightSide;
            LayoutAnchorGroup group = side.Children.FirstOrDefault();
            if (group == null)
            {
                group = new LayoutAnchorGroup();
                side.Children.Add(group);
            }
            group.Children.Add(this);
        }
    }
}
