/// <summary>
/// Contract for objects exposing whether an error occurred, its message and type.
/// </summary>
public interface CapturesErrors 
{
	bool IsError {get;}
	string Error {get;}
	ErrorType ErrorType {get;}
}
