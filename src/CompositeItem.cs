using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Presents several CacheBase children as one item. Most members defer to the first child that
/// qualifies, otherwise to the first child, so an empty children collection throws in GetId,
/// GetDisplayName and Resolve.
/// </summary>
internal sealed class CompositeItem : CacheBase
{
    private readonly IReadOnlyCollection<CacheBase> _children;

    public CompositeItem(IReadOnlyCollection<CacheBase> children)
    {
        _children = children;
    }

    public bool HasChildNamed(string name)
    {
        return _children.FirstOrDefault(child => child.HasChildNamed(name)) != null;
    }

    public uint GetId()
    {
        return _children.First().GetId();
    }

    public string GetDisplayName()
    {
        List<string> names = _children.Select(child => child.GetDisplayName()).ToList();
        // Prefers the first child name without the marker text, otherwise the first child's name.
        return names.FirstOrDefault(name => !name.Contains(ResourceStrings.GetString(-1386163645))) ?? names.First();
    }

    public string GetDescription()
    {
        return string.Empty;
    }

    public bool IsLeaf()
    {
        return FindLeafChild() != null;
    }

    public bool Initialize()
    {
        foreach (CacheBase child in _children)
        {
            child.Initialize();
        }
        return true;
    }

    public InstallResult Resolve(string source, string name)
    {
        // Initializes every child before each resolve, with no guard against repeats.
        Initialize();
        CacheBase match = _children.FirstOrDefault(child => child.HasChildNamed(name));
        return (match ?? _children.First()).Resolve(source, name);
    }

    private CacheBase FindLeafChild()
    {
        return _children.FirstOrDefault(child => child.IsLeaf());
    }
}
