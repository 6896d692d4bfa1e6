/// <summary>
/// Contract exposing items, a summary and an untyped state object.
/// </summary>
public interface IDataSource
{
    ConditionDescriptor GetItems();
    ConditionDescriptor2 GetSummary();
    object GetState();
}
