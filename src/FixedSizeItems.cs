using System;
using System.Linq;

internal sealed class FixedSizeItems {
    private Item[] items;

    /// <summary>
    /// Resize pads or truncates to exactly 5 items, and null slots become Item.Empty, so GetItems
    /// always has 5 non-null entries.
    /// </summary>
    internal FixedSizeItems(Item[] source) {
        Array.Resize(ref source, 5);
        SetItems(Array.ConvertAll(source, item => item ?? Item.Empty));
    }

    internal Item[] GetItems() {
        return this.items;
    }

    private void SetItems(Item[] value) {
        items = value;
    }

    internal static readonly FixedSizeItems Empty = new FixedSizeItems(Enumerable.Repeat(Item.Empty, 5).ToArray());
}
