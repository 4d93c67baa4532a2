// Stand-in for android.view.MenuInflater: reads the app's menu files (res/menu/NAME.xml).
using System;
using System.Xml.Linq;
using Android.Content;

namespace Android.Views
{
    public class MenuInflater : Java.Lang.Object
    {
        private readonly Context _context;

        public MenuInflater(Context context)
        {
            _context = context;
        }

        public void Inflate(int menuRes, IMenu menu)
        {
            var table = StandIn.Android.AndroidHost.Resources;
            var file = table?.FindFile(menuRes) ?? throw new InflateException("menu resource " + (table?.NameOf(menuRes) ?? menuRes.ToString()) + " has no file under res/menu");
            var root = XDocument.Load(file).Root;
            AddItems(root, menu, 0);
        }

        private void AddItems(XElement parent, IMenu menu, int groupId)
        {
            var table = StandIn.Android.AndroidHost.Resources;
            foreach (var element in parent.Elements())
            {
                var attrs = new StandIn.Android.XmlAttributeSet(element, "menu");
                const string android = StandIn.Android.LayoutAttributes.AndroidNamespace;
                if (element.Name.LocalName == "group")
                {
                    AddItems(element, menu, attrs.GetAttributeResourceValue(android, "id", 0));
                    continue;
                }
                if (element.Name.LocalName != "item") continue;
                int id = attrs.GetAttributeResourceValue(android, "id", 0);
                int order = attrs.GetAttributeIntValue(android, "orderInCategory", 0);
                string title = StandIn.Android.LayoutAttributes.ResolveText(attrs.GetAttributeValue(android, "title"));
                var sub = element.Element("menu");
                IMenuItem item;
                if (sub != null)
                {
                    var subMenu = menu.AddSubMenu(groupId, id, order, title);
                    AddItems(sub, subMenu, 0);
                    item = subMenu.Item;
                }
                else
                {
                    item = menu.Add(groupId, id, order, title);
                }
                var icon = attrs.GetAttributeValue(android, "icon");
                if (icon != null) item.SetIcon(table.ResolveReference(icon) ?? 0);
                if (attrs.GetAttributeValue(android, "visible") == "false") item.SetVisible(false);
                if (attrs.GetAttributeValue(android, "enabled") == "false") item.SetEnabled(false);
                if (attrs.GetAttributeValue(android, "checkable") == "true") item.SetCheckable(true);
                if (attrs.GetAttributeValue(android, "checked") == "true") item.SetChecked(true);
                var showAs = attrs.GetAttributeValue(null, "showAsAction");
                if (showAs != null)
                {
                    ShowAsAction flags = 0;
                    if (showAs.Contains("ifRoom")) flags |= ShowAsAction.IfRoom;
                    if (showAs.Contains("always")) flags |= ShowAsAction.Always;
                    if (showAs.Contains("withText")) flags |= ShowAsAction.WithText;
                    if (showAs.Contains("collapseActionView")) flags |= ShowAsAction.CollapseActionView;
                    item.SetShowAsAction(flags);
                }
                var actionViewClass = attrs.GetAttributeValue(null, "actionViewClass");
                if (actionViewClass != null)
                {
                    var type = StandIn.Android.LayoutReader.ResolveViewType(actionViewClass);
                    if (type != null) item.SetActionView(StandIn.Android.LayoutReader.Construct(type, _context, null));
                }
                var actionLayout = attrs.GetAttributeValue(null, "actionLayout");
                if (actionLayout != null) item.SetActionView(table.ResolveReference(actionLayout) ?? 0);
            }
        }
    }
}
