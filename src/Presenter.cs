/// <summary>
/// Presenter lifecycle calls: Reset, Bind, Go and Unbind.
/// </summary>
public interface Presenter
{
	void Reset();
    void Bind();
    void Go();
    void Unbind();
}
