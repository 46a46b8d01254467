// Stand-ins for two outside libraries that the add-in only loads early (a tree-list control and a help
// window library): Preloader.Load constructs these and nothing else.
namespace TreeListViewControl.TreeListViewCustom
{
    public class TextChangedBehavior
    {
    }
}

namespace HelpWindow.ToolTipModlessWindow
{
    public class HelpItem
    {
    }
}
