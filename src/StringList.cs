using System.Collections.Generic;
using System.Linq;

internal sealed class StringList : IStringSource
{
    private IList<string> _items = new List<string>();

    public StringList()
    {
    }

    internal IList<string> GetItems()
    {
        return _items;
    }

    public int Count
    {
        get
        {
            return _items.Count;
        }
    }

    /// <summary>
    /// Skip copes with a startIndex past the end by yielding nothing.
    /// </summary>
    public IEnumerable<string> GetItemsFrom(int startIndex)
    {
        return _items.Skip(startIndex);
    }
}
