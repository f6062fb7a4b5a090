namespace Client.Components
{
    // Types that only the part's type-handle and cast proxies name (Activity, ConditionStream,
    // DiskQueue, ToolbarDesigner, MenuItemContext); nothing in the parts calls a member of them.

    internal sealed class NodeTree
    {
    }

    internal sealed class PartitionService
    {
    }

    internal sealed class ComponentInfo
    {
    }

    internal sealed class AssistantResolver
    {
    }
}
