/*
 * Provides a value key that compares a name and an index, and a most-recent-first list capped at
 * five candidates.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

internal sealed class NameIndexKey {
    internal string Name;

    internal int Index;

    public override bool Equals(object obj) {
        NameIndexKey other = obj as NameIndexKey;
        if (other == null) return false;
        return this.Name == other.Name && this.Index == other.Index;
    }

    public override int GetHashCode() {
        int hash = (((14919089 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(this.Name)) * -1521134295) + this.Index.GetHashCode());
        return hash;
    }
}

internal sealed class RecentList {
    private const int MaximumCapacity = 5;

    private readonly List<Candidate> items = new List<Candidate>(MaximumCapacity);

    public RecentList() { }

    /// <remarks>This implementation isn't thread-safe.</remarks>
    internal void Add(Candidate candidate) {
        // Remove uses Candidate's equality, so re-adding an equal candidate moves it to the front
        // rather than duplicating it: [F,A,B,C,D] plus C gives [C,F,A,B,D].
        this.items.Remove(candidate);
        // At capacity the last, least recently added entry is dropped: [A,B,C,D,E] plus F gives
        // [F,A,B,C,D].
        if (this.items.Count >= MaximumCapacity) this.items.RemoveAt(this.items.Count - 1);
        this.items.Insert(0, candidate);
    }

    /// <summary>Obtain copy of an internal collection.</summary>
    internal ReadOnlyCollection<Candidate> GetItems() {
        return new List<Candidate>(this.items).AsReadOnly();
    }
}
