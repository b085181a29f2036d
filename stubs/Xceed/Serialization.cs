// Stand-in for Xceed AvalonDock's layout serializer (Xceed.Wpf.AvalonDock.Layout.Serialization): writes the layout
// tree of a DockingManager to XML text and reads it back (titles, content ids, floating state and bounds, and which
// pane or right-side group each content is in); reading keeps only the contents that a content of the layout fills.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Xceed.Wpf.AvalonDock.Layout.Serialization
{
    public class XmlLayoutSerializer
    {
        private readonly DockingManager manager;

        public XmlLayoutSerializer(DockingManager manager)
        {
            this.manager = manager;
        }

        /// <summary>Writes the manager's layout as XML.</summary>
        public void Serialize(TextWriter writer)
        {
            LayoutRoot root = manager.Layout;
            XElement xml = new XElement("LayoutRoot",
                new XElement("LayoutDocumentPane", root.DocumentPane.Children.Select(Write)),
                new XElement("RightSide", root.RightSide.Children.Select(g =>
                    new XElement("LayoutAnchorGroup", g.Children.Select(Write)))));
            xml.Save(writer);
        }

        /// <summary>
        /// Reads a layout written by Serialize and gives it to the manager as a new LayoutRoot. A content keeps the
        /// control and icon of a content of the former layout with the same kind, content id and title (each former
        /// content is used once); a content that no former content matches is dropped, as nothing fills it.
        /// </summary>
        public void Deserialize(TextReader reader)
        {
            XElement xml = XElement.Load(reader);
            List<LayoutContent> former = manager.Layout == null ? new List<LayoutContent>() : manager.Layout.Descendents().OfType<LayoutContent>().ToList();
            LayoutRoot root = new LayoutRoot();
            foreach (XElement x in xml.Element("LayoutDocumentPane").Elements())
            {
                LayoutContent content = Read(x, former);
                if (content != null)
                {
                    root.DocumentPane.Children.Add(content);
                }
            }
            foreach (XElement g in xml.Element("RightSide").Elements("LayoutAnchorGroup"))
            {
                LayoutAnchorGroup group = new LayoutAnchorGroup();
                root.RightSide.Children.Add(group);
                foreach (XElement x in g.Elements())
                {
                    LayoutContent content = Read(x, former);
                    if (content != null)
                    {
                        group.Children.Add((LayoutAnchorable)content);
                    }
                }
            }
            manager.Layout = root;
        }

        private static XElement Write(LayoutContent content)
        {
            XElement x = new XElement(content is LayoutAnchorable ? "LayoutAnchorable" : "LayoutDocument",
                new XAttribute("IsFloating", content.IsFloating),
                new XAttribute("FloatingLeft", content.FloatingLeft),
                new XAttribute("FloatingTop", content.FloatingTop),
                new XAttribute("FloatingWidth", content.FloatingWidth),
                new XAttribute("FloatingHeight", content.FloatingHeight));
            // A missing attribute stands for null.
            x.SetAttributeValue("Title", content.Title);
            x.SetAttributeValue("ContentId", content.ContentId);
            return x;
        }

        private static LayoutContent Read(XElement x, List<LayoutContent> former)
        {
            LayoutContent content = x.Name == "LayoutAnchorable" ? (LayoutContent)new LayoutAnchorable() : new LayoutDocument();
            content.Title = (string)x.Attribute("Title");
            content.ContentId = (string)x.Attribute("ContentId");
            content.FloatingLeft = (double)x.Attribute("FloatingLeft");
            content.FloatingTop = (double)x.Attribute("FloatingTop");
            content.FloatingWidth = (double)x.Attribute("FloatingWidth");
            content.FloatingHeight = (double)x.Attribute("FloatingHeight");
            content.IsFloating = (bool)x.Attribute("IsFloating");
            LayoutContent match = former.FirstOrDefault(c => c.GetType() == content.GetType() && c.ContentId == content.ContentId && c.Title == content.Title);
            if (match == null)
            {
                return null;
            }
            content.Content = match.Content;
            content.IconSource = match.IconSource;
            former.Remove(match);
            return content;
        }
    }
}
