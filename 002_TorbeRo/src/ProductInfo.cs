/// <summary>
/// Returns the product name from the shared string table.
/// </summary>
public abstract class ProductInfo {
    public static string GetProductName() {
        return TextData.StringTable.ProductName();
    }
}
