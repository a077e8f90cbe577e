/// <summary>
/// Generic predicate that answers true or false for each object of type T.
/// </summary>
public interface Filter<T>
{
    bool Accept(T obj);
}
