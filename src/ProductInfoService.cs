/// <summary>
/// Returns the product name as a string.
/// </summary>
public interface ProductInfoService
{
    string GetProductName();
}
