/// <summary>
/// Marks something that can be sold in the store.
/// </summary>
public interface iStoreItem
{
}
