/*
 * Fetch merges items from the primary and secondary stores through PathResolver.MergeSets, while
 * Store writes only to the secondary store.
 */
namespace QuickJump
{
  internal sealed class CombinedStore : ConfigStore
  {
    private readonly ConfigStore primary = null;
    private readonly ConfigStore secondary = null;
    internal CombinedStore(
      ConfigStore primaryStore, ConfigStore secondaryStore
      )
    {
      primary = primaryStore;
      secondary = secondaryStore;
    }
    public FixedSizeItems Fetch()
    {
      FixedSizeItems primaryItems =
      primary.Fetch();
      return PathResolver.MergeSets(primaryItems, secondary.Fetch());
    }
    public void Store(FixedSizeItems items)
    {
      secondary.Store(items);
    }
  }
}
