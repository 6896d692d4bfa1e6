/// <summary>
/// Index-based editing contract that moves, selects, removes or inserts by position, with clear and
/// reset.
/// </summary>
internal interface ITreeEditor
{
    void MoveTo(int from, int to);
    void Select(int index);
    void Remove(int index);
    void Insert(int index);
    void Clear();
    void Reset();
    void OnItemMoved(object sender, object item);
}
