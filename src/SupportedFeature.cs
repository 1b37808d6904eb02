/// <summary>
/// A PageRecord that always reports itself locked and takes its description from resources.
/// </summary>
internal sealed class SupportedFeature : PageRecord
{
    public override bool IsLocked()
    {
        return true;
    }

    public override string GetDescription()
    {
        return ResourceStrings.GetString(-1386178783);
    }
}
